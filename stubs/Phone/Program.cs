// Stands in for the phone and the Xamarin.Forms platform: THE START of the app.
//   dotnet run --project stubs/Phone            (commands from the keyboard or a piped file)
// Starts the API stand-in (stubs/Server) on 127.0.0.1:QUADARO_PORT (default 5080) unless
// QUADARO_API names a base address; keeps Application.Properties in QUADARO_STATE (default in the
// temp folder), so a second start signs in from the splash; IScreen reports QUADARO_VERSION
// (default the seed's current app version); QUADARO_OFFLINE=on starts it off the network. Then it shows the screen, reads one command a line,
// runs it, waits until the app is idle and shows the screen again. End of input = quit.
using System;
using System.IO;
using QuadaRo.Server;

namespace PhoneStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string Env(string name) => Environment.GetEnvironmentVariable(name) is { Length: > 0 } v ? v : null;

            string baseAddress = Env("QUADARO_API");
            Microsoft.AspNetCore.Builder.WebApplication server = null;
            if (baseAddress == null)
            {
                string url = "http://127.0.0.1:" + (Env("QUADARO_PORT") ?? "5080");
                server = StubServer.Start(url);
                baseAddress = url + "/API/";
            }
            else if (!baseAddress.EndsWith("/"))
                baseAddress += "/";
            string version = Env("QUADARO_VERSION") ?? (server != null ? StubServer.Store.AppVersion : null);
            string state = Env("QUADARO_STATE") ?? Path.Combine(Path.GetTempPath(), "quadaro-phone-state.json");

            Console.WriteLine($"phone: Android, API {baseAddress}, state {state}");
            Console.WriteLine(Commands.Help);
            var input = Console.In;
            bool echo = Console.IsInputRedirected;
            var phone = Phone.Start(baseAddress, state, version, Console.Out, () =>
            {
                string answer = input.ReadLine();
                if (echo && answer != null)
                    Console.WriteLine(answer);
                return answer;
            }, Env("QUADARO_OFFLINE") == "on");
            string screen = phone.Screen();
            if (screen != phone.FirstScreen)
                Console.Write(screen);
            while (!phone.Ended)
            {
                Console.Write("> ");
                string line = input.ReadLine();
                if (line == null)
                {
                    Console.WriteLine(echo ? "(end of input: quit)" : "");
                    phone.Quit();
                    break;
                }
                if (echo)
                    Console.WriteLine(line);
                Console.Write(phone.Run(line));
            }
            Console.WriteLine("phone: the app has ended");
            server?.StopAsync().Wait(TimeSpan.FromSeconds(5));
            return 0;
        }
    }
}
