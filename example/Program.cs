// Does the host's part: sets the plug-in up, builds the app and uses each boot it registered.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Moonlit.Boot;
using Moonlit.Boot.Swashbuckle;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
var context = new BootSetupContext(builder.Configuration, builder.Services);
new SwashbuckleBootSetup().Setup(context);
var app = builder.Build();
foreach (var boot in context.Boots)
    boot.Use(app);
app.MapControllers();
app.Run();
