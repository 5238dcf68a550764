// Stand-in for the app's HTTP API server, run on its own:
//   dotnet run --project stubs/Server [-- http://127.0.0.1:PORT]
// Without an argument it listens on 127.0.0.1, port QUADARO_PORT (default 5080).
using QuadaRo.Server;

var url = args.Length > 0 ? args[0]
    : "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("QUADARO_PORT") is { Length: > 0 } p ? p : "5080");
var app = StubServer.Start(url);
Console.WriteLine("API stand-in listening on " + string.Join(", ", app.Urls) + " (paths under /API/)");
await app.WaitForShutdownAsync();
