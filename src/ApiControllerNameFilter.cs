/*
 * Stamps each controller action's Swagger operation with the controller name under "x-class-name",
 * so the generated document records which controller owns it.
 */
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Moonlit.Boot.Swashbuckle;

public class ApiControllerNameFilter : IOperationFilter
{
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        // Actions not described by a ControllerActionDescriptor get no extension at all.
        if (context.ApiDescription.ActionDescriptor is Microsoft.AspNetCore.Mvc.Controllers.ControllerActionDescriptor acd)
            operation.Extensions.Add("x-class-name", new OpenApiString(acd.ControllerName));
    }
}
