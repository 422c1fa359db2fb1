// Stand-in for the Moonlit.Boot host framework, which can't be had here: only the members the
// plug-in calls, and a plain context that does the host's part for the example and the tests.
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Moonlit.Boot;

public interface IApplicationBoot
{
    void Use(IApplicationBuilder app);
}

public interface IBootSetup
{
    void Setup(IBootSetupContext context);
}

public interface IBootSetupContext
{
    IConfiguration Configuration { get; }
    IServiceCollection Services { get; }
    void Log(string message);
    void AddBoot(IApplicationBoot boot);
}

/// <summary>
/// Keeps each added boot; its caller calls Use on each once the app is built.
/// </summary>
public class BootSetupContext(IConfiguration configuration, IServiceCollection services) : IBootSetupContext
{
    public IConfiguration Configuration { get; } = configuration;
    public IServiceCollection Services { get; } = services;
    public List<IApplicationBoot> Boots { get; } = new();

    public void Log(string message) => Console.WriteLine(message);

    public void AddBoot(IApplicationBoot boot) => Boots.Add(boot);
}
