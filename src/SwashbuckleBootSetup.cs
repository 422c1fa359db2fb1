/*
 * Registers Swagger generation with service-name, scope, controller and method extensions, hides
 * obsolete members, and declares a bearer header scheme, then queues SwashbuckleBoot to add the
 * middleware.
 */
using System.Collections.Generic;
using Sysato.Config;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Moonlit.Boot.Swashbuckle;

public class SwashbuckleBootSetup : IBootSetup
{
    public void Setup(IBootSetupContext context)
    {
        context.Log("启用 swagger");
        // The configured service name becomes the document-level extension added by
        // DocumentFilter.
        var sysatoConfig = SysatoConfig.Get(context.Configuration);
        context.Services.AddSwaggerGen(c =>
        {
            c.SwaggerGeneratorOptions.DocumentFilters.Add(new DocumentFilter(sysatoConfig.Name));
            // Actions and properties marked obsolete are left out of the generated document.
            c.SwaggerGeneratorOptions.IgnoreObsoleteActions = true;
            c.SchemaGeneratorOptions.IgnoreObsoleteProperties = true;
            c.SwaggerGeneratorOptions.OperationFilters.Add(new ApiScopeFilter());
            c.SwaggerGeneratorOptions.OperationFilters.Add(new ApiControllerNameFilter());
            c.SwaggerGeneratorOptions.OperationFilters.Add(new ApiNameFilter());
            // This requirement refers to the scheme by Id "Bearer", which must match the name
            // passed to AddSecurityDefinition below.
            c.AddSecurityRequirement(new OpenApiSecurityRequirement()
            {
                {
                    new OpenApiSecurityScheme
                    {
                        Reference =new OpenApiReference
                        {
                            Id = "Bearer",
                            Type = ReferenceType.SecurityScheme,
                        }
                    },
                    new List<string>()
                }
            });
            // As an ApiKey scheme, the value is sent unchanged in the Authorization header, so
            // callers type the full "Bearer {token}".
            c.AddSecurityDefinition("Bearer", new OpenApiSecurityScheme
            {
                Description = "Value Bearer {token}",
                Name = "Authorization",
                In = ParameterLocation.Header,
                Type = SecuritySchemeType.ApiKey,
            });
        });
        // SwashbuckleBoot adds the middleware that serves the document configured here.
        context.AddBoot(new SwashbuckleBoot());
    }
}
