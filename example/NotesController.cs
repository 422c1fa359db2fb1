/*
 * Sample notes API: Add carries two ApiScope attributes, Get carries one and Ping carries none,
 * which gives varied scope cases to document.
 */
using Microsoft.AspNetCore.Mvc;
using Moonlit.Boot.Swashbuckle;

namespace Example;

[ApiController]
[Route("notes")]
public class NotesController : ControllerBase
{
    [HttpPost]
    [ApiScope("notes.write")]
    [ApiScope("notes.admin")]
    public string Add(string text) => text;

    [HttpGet("{id}")]
    [ApiScope("notes.read")]
    public string Get(int id) => $"note {id}";

    [HttpGet("ping")]
    public string Ping() => "pong";
}
