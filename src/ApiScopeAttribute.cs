/*
 * Marks an action with a scope string; repeatable and inherited, read through IApiScope.
 */
using System;

namespace Moonlit.Boot.Swashbuckle;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
public sealed class ApiScopeAttribute(string scope) : Attribute, IApiScope
{
    public string ApiScope { get; } = scope;
}
