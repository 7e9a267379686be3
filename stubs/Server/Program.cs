// The station's server stand-in: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080 [--seed FILE]
var server = Server.StationServer.Create(args);
await server.RunAsync();
