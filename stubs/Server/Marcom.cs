// Stand-in for the app's API server: the paths of Marcom, price lists, schemes, training videos and communications.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    public static class MarcomApi
    {
        static Store S => StubServer.Store;

        public static void Map(WebApplication app)
        {
        }
    }
}
