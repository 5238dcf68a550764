// Stand-in for the app's HTTP API server: an ASP.NET Core minimal API serving, under /API/,
// only the paths the app calls, with the JSON names its viewModel classes send and read.
// Each area maps its paths in its own file (Core.cs, ...); all work on the in-memory Store.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace QuadaRo.Server
{
    public static class StubServer
    {
        /// <summary>The store of the server started last.</summary>
        public static Store Store { get; private set; }

        /// <summary>
        /// Builds the server, loads a fresh store from seed.json, maps every area, starts it on
        /// <paramref name="url"/> (e.g. "http://127.0.0.1:5080"; port 0 picks a free one, see
        /// the returned app's Urls) and returns the running app.
        /// </summary>
        public static WebApplication Start(string url)
        {
            Store = Store.Load();
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = Store.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();

            // Replies always carry a JSON body, also on errors.
            app.Use(async (ctx, next) =>
            {
                try { await next(); }
                catch (Exception ex)
                {
                    if (ctx.Response.HasStarted) throw;
                    ctx.Response.StatusCode = 500;
                    await Api.Json(new { Status = "error", Message = ex.Message }).ExecuteAsync(ctx);
                }
            });

            CoreApi.Map(app);
            ActivityApi.Map(app);
            AccountApi.Map(app);
            LeadApi.Map(app);
            ChannelSpeakApi.Map(app);
            EventApi.Map(app);
            MarcomApi.Map(app);

            app.Map("/API/{**path}", (HttpContext ctx) =>
                Results.Json(new { Status = "failure", Message = "No such API path: " + ctx.Request.Path }, Api.Options, statusCode: 404));

            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }
    }

    /// <summary>Helpers every area uses: JSON options, body reading, replies.</summary>
    public static class Api
    {
        /// <summary>Names exactly as written; requests read case-insensitively.</summary>
        public static readonly JsonSerializerOptions Options = CreateOptions();

        static JsonSerializerOptions CreateOptions()
        {
            var o = new JsonSerializerOptions
            {
                PropertyNamingPolicy = null,
                PropertyNameCaseInsensitive = true,
                NumberHandling = JsonNumberHandling.AllowReadingFromString,
                ReadCommentHandling = JsonCommentHandling.Skip,
                AllowTrailingCommas = true,
                Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            };
            o.Converters.Add(new LenientDateTimeConverter());
            return o;
        }

        /// <summary>Reads the request body as T; null when it is missing or not valid JSON for T.</summary>
        public static async Task<T> Body<T>(HttpRequest request) where T : class
        {
            try { return await JsonSerializer.DeserializeAsync<T>(request.Body, Options); }
            catch (JsonException) { return null; }
        }

        public static IResult Json(object body) => Results.Json(body, Options);

        public static IResult Ok(string message) => Json(new { Status = "success", Message = message });

        public static IResult Fail(string message) => Json(new { Status = "failure", Message = message });

        public static IResult BadRequest() => Fail("Invalid request.");

        /// <summary>A date as the app shows it: "dd MMM yyyy".</summary>
        public static string Day(DateTime d) => d.ToString("dd MMM yyyy", CultureInfo.InvariantCulture);

        /// <summary>A date and time that any culture's Convert.ToDateTime reads back: "yyyy-MM-dd HH:mm".</summary>
        public static string Stamp(DateTime d) => d.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reads ISO dates with or without offset (as Newtonsoft writes them), "dd/MM/yyyy[ HH:mm]",
    /// "dd MMM yyyy", and, in the seed, dates relative to now: "now", "now-10d", "now+2h",
    /// "today+1d" (today = midnight). Writes "yyyy-MM-ddTHH:mm:ss".
    /// </summary>
    public sealed class LenientDateTimeConverter : JsonConverter<DateTime>
    {
        static readonly string[] Formats = { "dd/MM/yyyy HH:mm", "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy", "dd MMM yyyy", "dd MMM yyyy HH:mm", "dd MMMM yyyy", "yyyy-MM-dd HH:mm", "yyyy-MM-dd" };

        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.String) throw new JsonException("date expected");
            return Parse(reader.GetString());
        }

        public static DateTime Parse(string s)
        {
            s = (s ?? "").Trim();
            if (s.Length == 0) return DateTime.MinValue;
            var rel = Relative(s);
            if (rel.HasValue) return rel.Value;
            if (System.Text.RegularExpressions.Regex.IsMatch(s, @"T.*(Z|[+-]\d\d:?\d\d)$")
                && DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dto))
                return dto.LocalDateTime;
            if (DateTime.TryParseExact(s, Formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            throw new JsonException("not a date: " + s);
        }

        static DateTime? Relative(string s)
        {
            DateTime origin;
            string rest;
            if (s.StartsWith("now", StringComparison.OrdinalIgnoreCase)) { origin = DateTime.Now; rest = s.Substring(3); }
            else if (s.StartsWith("today", StringComparison.OrdinalIgnoreCase)) { origin = DateTime.Today; rest = s.Substring(5); }
            else return null;
            if (rest.Length == 0) return origin;
            char unit = char.ToLowerInvariant(rest[rest.Length - 1]);
            if (!double.TryParse(rest.Substring(0, rest.Length - 1), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var n))
                throw new JsonException("bad relative date: " + s);
            return unit switch
            {
                'd' => origin.AddDays(n),
                'h' => origin.AddHours(n),
                'm' => origin.AddMonths((int)n),
                _ => throw new JsonException("bad relative date: " + s),
            };
        }

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
            => writer.WriteStringValue(value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
    }
}
