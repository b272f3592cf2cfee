// Stand-in for the game's device-registration server: listens on 127.0.0.1 at the port given as its argument,
// takes PostData's form on the path of its URL, prints the fields and answers with the next user id (1, 2, ...).
// Anything else is not found. The game reaches it through the proxy setting http_proxy=http://127.0.0.1:PORT.
var app = WebApplication.Create();
var lastId = 0;
app.MapPost("/games/awesomepossum/android/register_device.php", async (HttpRequest request) =>
{
    foreach (var field in await request.ReadFormAsync()) Console.WriteLine($"{field.Key}={field.Value}");
    return Interlocked.Increment(ref lastId).ToString();
});
app.Run($"http://127.0.0.1:{args[0]}");
