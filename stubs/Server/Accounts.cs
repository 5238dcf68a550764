// Stand-in for the app's API server: the paths of Prime CRM accounts, contacts and opportunities.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    public static class AccountApi
    {
        static Store S => StubServer.Store;

        public static void Map(WebApplication app)
        {
        }
    }
}
