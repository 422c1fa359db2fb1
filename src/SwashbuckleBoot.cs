/*
 * Adds the Swagger JSON endpoint and Swagger UI middleware with default options.
 */
using Microsoft.AspNetCore.Builder;

namespace Moonlit.Boot.Swashbuckle;

public class SwashbuckleBoot : IApplicationBoot
{
    public void Use(IApplicationBuilder app)
    {
        app.UseSwagger(opts =>
        {
        });
        app.UseSwaggerUI(opts =>
        {
        });
    }
}
