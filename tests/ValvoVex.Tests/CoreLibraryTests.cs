/*
 * xUnit tests of the shared library: tag views, display-name lookup, FormatWith templates, role
 * lists and ApiService. The HTTP tests run ApiService against an in-process HttpListener that
 * echoes every request. A NavigationManager based on that listener's URL resolves relative paths
 * such as api/items against it, so each echoed method, path, content type and body shows exactly
 * what ApiService sent.
 */
using System.Linq.Expressions;
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Components;
using ValvoVex.Extensions;
using ValvoVex.Logic;
using ValvoVex.Model;
using ValvoVex.Services.Http;
using ValvoVex.Variables.Dto.Other;
using ValvoVex.Variables.Dto.Tags;
using Xunit;

namespace ValvoVex.Tests;

/// <summary>
/// The library jobs of 003 (L12 to L15).
/// </summary>
public class CoreLibraryTests
{
    [Fact]
    public void CurrentViewKeepsTheLastOfEachNameSorted()
    {
        // Ids 1 and 4 share the name b, and id 3 has a blank name.
        TagDto[] tags = [new(1, null, "b", ""), new(2, null, "a", ""), new(3, null, " ", ""), new(4, null, "b", "")];
        // Expects the last tag of each name, ordered by name: a (id 2), then b (id 4), which
        // replaces id 1. The blank-named id 3 is dropped.
        Assert.Equal([2, 4], tags.ToCurrentView().Select(t => t.Id));
        // The DisplayName attribute on IpAddress supplies the caption Ip Address.
        Assert.Equal("Ip Address", typeof(ConnectionInfo).GetProperty(nameof(ConnectionInfo.IpAddress))!.GetDisplayNameValue());
        Assert.Equal("Client", typeof(ClientInformation).GetProperty(nameof(ClientInformation.Client))!.GetDisplayNameValue());
    }

    [Fact]
    public void FormatWithFillsFromLambdasObjectsAndDictionaries()
    {
        var user = new { Id = 5, Name = "ann" };
        // The placeholder name comes from the member the lambda reads, so user.Id fills {Id}.
        Assert.Equal("user 5", "user {Id}".FormatWith(() => user.Id));
        Expression<Func<object>> name = () => user.Name;
        Expression<Func<string>> inner = () => "{Name}";
        // Several expressions fill several placeholders, and an unknown one such as {Other} is
        // left as written.
        Assert.Equal("5/ann {Other}", "{Id}/{Name} {Other}".FormatWith(() => user.Id, name));
        // A plain object fills placeholders from its properties by name.
        Assert.Equal("ann-5", "{Name}-{Id}".FormatWith((object)user));
        // A null dictionary value fills its placeholder with nothing.
        Assert.Equal("x=", "x={X}".FormatWith(new Dictionary<string, object> { ["X"] = null! }));
        // A null template gives an empty string, not an exception.
        Assert.Equal("", ((string)null!).FormatWith((object)user));
        // A lambda that returns a constant instead of reading a member has no name to bind, and
        // the test expects ArgumentException.
        Assert.Throws<ArgumentException>(() => "{X}".FormatWith(inner));
    }

    [Fact]
    public void RoleListsLeaveLicenceManagersOutOfTheUi()
    {
        // Seven roles exist in all.
        Assert.Equal(7, ApplicationRoles.GetAll().Count());
        // Sequence equality also checks order, so GetUI must keep GetAll's order with only LicMgr
        // removed.
        Assert.Equal(ApplicationRoles.GetAll().Where(r => r != ApplicationRoles.LicMgr), ApplicationRoles.GetUI());
    }

    /// <summary>
    /// NavigationManager is abstract and has to be initialized before BaseUri can be used. This
    /// subclass gives ApiService a base URI without a running Blazor host.
    /// </summary>
    sealed class Navigation : NavigationManager
    {
        public Navigation(string baseUri) => Initialize(baseUri, baseUri);
    }

    record Item(string Name, int Count);

    /// <summary>
    /// A local HTTP server on 127.0.0.1 that answers each request with its method, path, content type and body
    /// (/api/missing: 404 with text, /api/empty: 200 with no body).
    /// </summary>
    static (HttpListener Listener, string BaseUri) Listen()
    {
        var listener = new HttpListener();
        // HttpListener accepts only prefixes that end in a slash.
        var baseUri = Paths.FreeLocalUrl() + "/";
        listener.Prefixes.Add(baseUri);
        listener.Start();
        // Background loop that serves requests until the listener is stopped or disposed.
        _ = Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                var path = context.Request.Url!.AbsolutePath;
                // The echo text is method, path, content type and body. Trim removes the trailing
                // spaces on a bare GET, leaving GET /api/items.
                var answer = path == "/api/missing"
                    ? "nothing here"
                    : path == "/api/empty"
                    ? ""
                    : System.Text.Json.JsonSerializer.Serialize(new Item($"{context.Request.HttpMethod} {path} {context.Request.ContentType?.Split(';')[0]} {body}".Trim(), body.Length));
                // Only /api/missing returns 404. /api/empty returns 200 with an empty body.
                context.Response.StatusCode = path == "/api/missing" ? 404 : 200;
                var bytes = Encoding.UTF8.GetBytes(answer);
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
            }
        });
        return (listener, baseUri);
    }

    [Fact]
    public async Task ApiServiceCallsRelativeToTheBaseUri()
    {
        var (listener, baseUri) = Listen();
        // Disposing the listener at the end of the test stops it.
        using var _ = listener;
        var api = new ApiService(new HttpClient(), new Navigation(baseUri));

        Assert.Equal("GET /api/items", (await api.GetAsync<Item>("api/items"))!.Name);
        // The echoed body shows that ApiService sends camelCase JSON.
        Assert.Equal("POST /api/items application/json {\"name\":\"a\",\"count\":1}", (await api.PostAsync<Item, Item>("api/items", new("a", 1)))!.Name);
        Assert.Equal("PUT /api/items/1 application/json {\"name\":\"b\",\"count\":2}", (await api.PutAsync<Item, Item>("api/items/1", new("b", 2)))!.Name);
        // In URL-encoded form content a space becomes +.
        Assert.Equal("POST /api/form application/x-www-form-urlencoded k=v+w", (await api.PostFormAsync<Item>("api/form", new() { ["k"] = "v w" }))!.Name);
        Assert.Equal("DELETE /api/items/1", (await api.DeleteAsync<Item>("api/items/1"))!.Name);

        // A string becomes a plain part and a byte array becomes a file part named file. The null
        // entry must not break the request.
        var multipart = await api.PostFormDataAsync<Item>("api/upload", new() { ["text"] = "hello", ["bytes"] = new byte[] { 65, 66 }, ["none"] = null! });
        Assert.StartsWith("POST /api/upload multipart/form-data", multipart!.Name);
        Assert.Contains("name=text", multipart.Name);
        Assert.Contains("hello", multipart.Name);
        Assert.Contains("name=bytes; filename=file", multipart.Name);
        Assert.Contains("AB", multipart.Name);
        // The overload without a result type has to accept an empty 200 reply without throwing.
        await api.PostFormDataAsync("api/empty", new() { ["text"] = "hello" });
    }

    [Fact]
    public async Task ApiServiceFailuresThrowOrComeBackAsResults()
    {
        var (listener, baseUri) = Listen();
        using var _ = listener;
        var api = new ApiService(new HttpClient(), new Navigation(baseUri));

        var ok = await api.GetSafeAsync<Item>("api/items");
        Assert.True(ok.IsSuccess);
        Assert.Equal("GET /api/items", ok.Data!.Name);

        var missing = await api.GetSafeAsync<Item>("api/missing");
        Assert.False(missing.IsSuccess);
        // The safe variants put the status name and the response text into ErrorMessage instead of
        // throwing.
        Assert.Equal("HTTP NotFound: nothing here", missing.ErrorMessage);
        Assert.False((await api.PostFormSafeAsync<Item>("api/missing", new())).IsSuccess);
        // The plain variants throw HttpRequestException on the same 404.
        await Assert.ThrowsAsync<HttpRequestException>(() => api.GetAsync<Item>("api/missing"));
        await Assert.ThrowsAsync<HttpRequestException>(() => api.DeleteAsync("api/missing"));
        await Assert.ThrowsAsync<HttpRequestException>(() => api.PostFormDataAsync("api/missing", new()));

        // With the listener stopped the connection fails. GetSafeAsync must still return a failed
        // result carrying a message.
        listener.Stop();
        var down = await api.GetSafeAsync<Item>("api/items");
        Assert.False(down.IsSuccess);
        Assert.NotEmpty(down.ErrorMessage!);
    }
}
