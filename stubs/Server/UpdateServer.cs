// Stands in for the app's update server: the two GETs of VersioningService (NewerUpdateExists and
// DownloadAndInstallCompatibleVersion), served on this server's host.
// - GET /updates/versions/{appServerVersion}: the app build that goes with that back-office server version, as
//   VersionInfoDto {updFileId, updFileVersion}: the package with the highest version not above appServerVersion;
//   204 when there is none.
// - GET /updates/packages/{updFileId}: that package's bytes (404 if there is no such package).
// The packages offered are the files "<version>.apk" (e.g. 240501.apk) in the updates folder: setting
// GALTENO_UPDATES (env var or --GALTENO_UPDATES=dir), default the server's data folder + "/updates". None by default.
using GalteNo.Shared.Dtos.Versioning;

namespace GalteNo.Server;

public static class UpdateServer
{
    public static WebApplication MapUpdateServer(this WebApplication app)
    {
        var folder = Path.GetFullPath(app.Configuration["GALTENO_UPDATES"] is { Length: > 0 } dir ? dir : Path.Combine(app.Services.GetRequiredService<Backoffice>().DataDir, "updates"));
        IEnumerable<(string File, int Version)> Packages() => Directory.Exists(folder)
            ? Directory.GetFiles(folder, "*.apk").Select(f => (Path.GetFileName(f), int.TryParse(Path.GetFileNameWithoutExtension(f), out var v) ? v : -1)).Where(p => p.Item2 >= 0)
            : [];

        app.MapGet("/updates/versions/{appServerVersion:int}", (int appServerVersion) =>
            Packages().Where(p => p.Version <= appServerVersion).OrderByDescending(p => p.Version).FirstOrDefault() is { File: not null } package
                ? Results.Json(new VersionInfoDto { updFileId = package.File, updFileVersion = package.Version })
                : Results.NoContent());
        app.MapGet("/updates/packages/{updFileId}", (string updFileId) =>
            Packages().Any(p => p.File == updFileId)
                ? Results.File(Path.Combine(folder, updFileId), "application/vnd.android.package-archive")
                : Results.NotFound());
        return app;
    }
}
