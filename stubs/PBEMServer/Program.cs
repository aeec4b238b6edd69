// Stands in for the game's multiplayer (play-by-e-mail) HTTP server: starts the local server that PBEMManager talks to.
// Settings (command line or environment): --urls (default http://127.0.0.1:5080), --DataFile (a JSON file keeping
// the state between runs; memory only when absent), --ClientVersion (the minimum client version info.php answers; default
// 1.0.0).
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration[WebHostDefaults.ServerUrlsKey]))
	builder.WebHost.UseUrls("http://127.0.0.1:5080");
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
WebApplication app = builder.Build();

PBEMService service = new PBEMService(builder.Configuration["DataFile"], builder.Configuration["ClientVersion"] ?? "1.0.0");
foreach (string script in PBEMService.Scripts)
{
	string command = script;
	app.MapMethods(PBEMService.PathPrefix + command + ".php", new[] { "GET", "POST" }, async (HttpContext context) =>
	{
		MemoryStream body = new MemoryStream();
		await context.Request.Body.CopyToAsync(body);
		return service.Handle(command, context, body.ToArray());
	});
}
app.Run();
