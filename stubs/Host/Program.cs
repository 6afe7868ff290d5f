// The launcher's entry point: dotnet run --project stubs/Host -- --urls http://127.0.0.1:5000
using GalteNo.Host;

using var app = Launcher.Start(args);
await app.Web.WaitForShutdownAsync();
