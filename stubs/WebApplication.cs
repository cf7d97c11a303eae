/*
 * Stand-in for ASP.NET Core's WebApplication and WebApplicationBuilder, which exist only from
 * .NET 6. They run the same Kestrel web server through ASP.NET Core 2.3's WebHost: MapGet maps an
 * exact path to its handler, and any other request gets 404.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace Microsoft.AspNetCore.Builder
{
    public class WebApplicationBuilder
    {
        public IWebHostBuilder WebHost { get; } = new WebHostBuilder().UseKestrel();

        public WebApplication Build() => new WebApplication(WebHost);
    }

    public class WebApplication
    {
        private readonly IWebHostBuilder hostBuilder;
        private readonly Dictionary<string, RequestDelegate> routes = new Dictionary<string, RequestDelegate>();
        private IWebHost host;

        internal WebApplication(IWebHostBuilder hostBuilder)
        {
            this.hostBuilder = hostBuilder;
        }

        public static WebApplicationBuilder CreateBuilder() => new WebApplicationBuilder();

        public void MapGet(string pattern, RequestDelegate handler)
        {
            routes[pattern] = handler;
        }

        public void Start()
        {
            host = hostBuilder.Configure(app => app.Run(Dispatch)).Build();
            host.Start();
        }

        public async Task StopAsync()
        {
            await host.StopAsync();
            host.Dispose();
        }

        private Task Dispatch(HttpContext context)
        {
            if (HttpMethods.IsGet(context.Request.Method) &&
                routes.TryGetValue(context.Request.Path.Value ?? "", out var handler))
                return handler(context);

            context.Response.StatusCode = 404;
            return Task.CompletedTask;
        }
    }
}
