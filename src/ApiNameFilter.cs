/*
 * Stamps each controller action's Swagger operation with its C# method name under "x-method-name",
 * alongside the controller-name extension.
 */
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Moonlit.Boot.Swashbuckle;

public class ApiNameFilter : IOperationFilter
{
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        // Only controller actions carry a MethodInfo, so other endpoints are skipped.
        if (context.ApiDescription.ActionDescriptor is Microsoft.AspNetCore.Mvc.Controllers.ControllerActionDescriptor acd)
            operation.Extensions.Add("x-method-name", new OpenApiString(acd.MethodInfo.Name));
    }
}
