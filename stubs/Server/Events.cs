// Stand-in for the app's API server: the paths of events.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    public static class EventApi
    {
        static Store S => StubServer.Store;

        public static void Map(WebApplication app)
        {
        }
    }
}
