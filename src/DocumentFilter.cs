using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Moonlit.Boot.Swashbuckle;

public class DocumentFilter(string appName) : IDocumentFilter
{
    /// <summary>
    /// Tags the whole document with the configured service name under "x-sysato-service".
    /// </summary>
    public void Apply(OpenApiDocument swaggerDoc, DocumentFilterContext context)
    {
        var obj = new OpenApiObject
        {
            { "name", new OpenApiString(appName) }
        };
        swaggerDoc.Extensions.Add("x-sysato-service", obj);
    }
}
