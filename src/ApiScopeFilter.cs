/*
 * Collects scope strings from IApiScope attributes on an action's controller and method and writes
 * them as the operation's "x-scope" array.
 */
using System.Linq;
using System.Reflection;
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Moonlit.Boot.Swashbuckle;

public class ApiScopeFilter : IOperationFilter
{
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        // The array is added even when empty, so every operation gets an "x-scope" key.
        var array = new OpenApiArray();
        if (context.ApiDescription.ActionDescriptor is Microsoft.AspNetCore.Mvc.Controllers.ControllerActionDescriptor cad)
        {
            // Controller scopes come before method scopes, and duplicates are kept.
            foreach (var attr in cad.ControllerTypeInfo.GetCustomAttributes().OfType<IApiScope>())
                array.Add(new OpenApiString(attr.ApiScope));
            foreach (var attr in cad.MethodInfo.GetCustomAttributes().OfType<IApiScope>())
                array.Add(new OpenApiString(attr.ApiScope));
        }
        operation.Extensions.Add("x-scope", array);
    }
}

/// <summary>
/// Any attribute implementing this is picked up by ApiScopeFilter.
/// </summary>
public interface IApiScope
{
    string ApiScope { get; }
}
