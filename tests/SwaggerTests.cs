/*
 * Starts one in-memory app wired the way the host wires it, then checks the swagger JSON it
 * serves: the service name, scope lists, class and method names, obsolete members left out, and
 * the Bearer key. The document is fetched once, when the class is first used, and every test reads
 * that parsed copy. The controllers and Item model below supply the cases.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Moonlit.Boot;
using Moonlit.Boot.Swashbuckle;
using Xunit;

namespace Tests;

public class SwaggerTests
{
    // One app for all tests, joined as the host joins it.
    static readonly HttpClient Client = Start();
    /// <summary>
    /// Static initializers run in textual order, so Client exists before this blocking fetch.
    /// </summary>
    static readonly JsonNode Doc = JsonNode.Parse(Client.GetStringAsync("/swagger/v1/swagger.json").Result);

    static HttpClient Start()
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ApplicationName = "Tests" });
        builder.WebHost.UseTestServer();
        // Set before Setup runs; ServiceNameIsTheConfiguredOne expects this value under
        // x-sysato-service.
        builder.Configuration["Sysato:Name"] = "test-service";
        builder.Services.AddControllers();
        // Needed so the minimal endpoint mapped below can appear in the document.
        builder.Services.AddEndpointsApiExplorer();
        var context = new BootSetupContext(builder.Configuration, builder.Services);
        new SwashbuckleBootSetup().Setup(context);
        var app = builder.Build();
        foreach (var boot in context.Boots)
            boot.Use(app);
        app.MapControllers();
        // Has no controller, so it should get an empty scope list and no class or method names.
        app.MapGet("/minimal", () => "ok");
        app.Start();
        return app.GetTestClient();
    }

    /// <summary>
    /// Only GET operations are looked up; a missing path makes the "get" index run on null and
    /// throw.
    /// </summary>
    static JsonNode Op(string path) => Doc["paths"][path]["get"];

    /// <summary>
    /// Keeps document order, which the ordering assertion depends on.
    /// </summary>
    static string[] Scopes(string path) => Op(path)["x-scope"].AsArray().Select(s => (string)s).ToArray();

    [Fact]
    public async Task DocumentAndPageAreServed()
    {
        Assert.True((await Client.GetAsync("/swagger/v1/swagger.json")).IsSuccessStatusCode);
        Assert.True((await Client.GetAsync("/swagger/index.html")).IsSuccessStatusCode);
    }

    [Fact]
    public void ServiceNameIsTheConfiguredOne() => Assert.Equal("test-service", (string)Doc["x-sysato-service"]["name"]);

    [Fact]
    public void ScopesOfClassComeBeforeMethodsAndNoneGivesEmpty()
    {
        // Class scope first, then method scopes in declared order, with the repeated read kept.
        Assert.Equal(["class", "read", "write", "read"], Scopes("/items"));
        Assert.Empty(Scopes("/plain"));
        Assert.Empty(Scopes("/minimal"));
        Assert.Null(Op("/minimal")["x-class-name"]);
        Assert.Null(Op("/minimal")["x-method-name"]);
    }

    [Fact]
    public void ClassAndMethodNames()
    {
        Assert.Equal("Items", (string)Op("/items")["x-class-name"]);
        Assert.Equal("List", (string)Op("/items")["x-method-name"]);
    }

    [Fact]
    public void ObsoleteActionsAndPropertiesAreLeftOut()
    {
        Assert.Null(Doc["paths"]["/plain/old"]);
        // Names are expected in camelCase, so Name shows as name.
        var properties = Doc["components"]["schemas"]["Item"]["properties"].AsObject();
        Assert.True(properties.ContainsKey("name"));
        Assert.False(properties.ContainsKey("old"));
    }

    [Fact]
    public void BearerKeyIsDeclaredAndRequired()
    {
        var scheme = Doc["components"]["securitySchemes"]["Bearer"];
        Assert.Equal("apiKey", (string)scheme["type"]);
        Assert.Equal("header", (string)scheme["in"]);
        Assert.Equal("Authorization", (string)scheme["name"]);
        Assert.NotNull(Doc["security"][0]["Bearer"]);
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class ClassScopeAttribute(string scope) : Attribute, IApiScope
{
    /// <summary>
    /// Through IApiScope, this class-level scope is expected to lead the x-scope list.
    /// </summary>
    public string ApiScope { get; } = scope;
}

public class Item
{
    public string Name { get; set; }

    [Obsolete]
    public string Old { get; set; }
}

[ApiController]
[Route("items")]
[ClassScope("class")]
public class ItemsController : ControllerBase
{
    [HttpGet]
    [ApiScope("read")]
    [ApiScope("write")]
    [ApiScope("read")]
    public Item List() => new();
}

[ApiController]
[Route("plain")]
public class PlainController : ControllerBase
{
    [HttpGet]
    public string Get() => "";

    [HttpGet("old")]
    [Obsolete]
    public string Old() => "";
}
