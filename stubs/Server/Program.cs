// Stands in for the back-office server: `dotnet run --project stubs/Server` listens on 127.0.0.1:7002 (`--urls` overrides).
GalteNo.Server.ServerHost.Create(args).Run();
