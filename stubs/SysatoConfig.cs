// Stand-in for the maker's Sysato.Config library, which can't be had here: only what the plug-in calls.
using Microsoft.Extensions.Configuration;

namespace Sysato.Config;

public class SysatoConfig
{
    public string Name { get; set; }

    /// <summary>
    /// Binds the "Sysato" section, so Sysato:Name names the service.
    /// </summary>
    public static SysatoConfig Get(IConfiguration configuration)
    {
        var config = new SysatoConfig();
        configuration.GetSection("Sysato").Bind(config);
        return config;
    }
}
