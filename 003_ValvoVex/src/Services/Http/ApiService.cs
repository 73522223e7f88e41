/*
 * Wraps an HttpClient whose base address comes from the navigation base URI, so endpoints are
 * relative paths. Most methods send one request and call EnsureSuccessStatusCode, which throws
 * HttpRequestException on a non-success status, then read a JSON body into the requested type. The
 * Safe methods catch every exception and return an ApiResult instead. The dictionary-based
 * multipart helpers build content and forward it to PostMultipartAsync. ApiResult is a
 * success-or-failure holder created only through its two factories.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.Net.Http;
using System.Net.Http.Json;

namespace ValvoVex.Services.Http;

public class ApiService
{
    private readonly HttpClient _httpClient;
    private readonly NavigationManager _navigationManager;

    /// <summary>
    /// HttpClient throws InvalidOperationException if BaseAddress is set after the client has sent
    /// a request, so the injected client must be unused. "api/items" then resolves against
    /// NavigationManager.BaseUri.
    /// </summary>
    public ApiService(HttpClient httpClient, NavigationManager navigationManager)
    {
        _httpClient = httpClient;
        _navigationManager = navigationManager;

        // Устанавливаем базовый адрес
        _httpClient.BaseAddress = new Uri(_navigationManager.BaseUri);
    }

      #region Basic Properties

    /// <summary>
    /// These expose the same configured client and navigation manager for requests that no method
    /// here covers.
    /// </summary>
    public HttpClient HttpClient => _httpClient;
    public NavigationManager NavigationManager => _navigationManager;

    #endregion

    #region GET Methods

    public async Task<T?> GetAsync<T>(string endpoint, CancellationToken cancellationToken = default)
    {
        // A 404 or 500 status throws before the body is read. A JSON null body returns null, while
        // an empty or invalid body throws JsonException.
        var response = await _httpClient.GetAsync(endpoint, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<T>(cancellationToken);
    }

    public async Task<string?> GetStringAsync(string endpoint, CancellationToken cancellationToken = default)
    {
        // GetStringAsync also throws HttpRequestException on a non-success status.
        return await _httpClient.GetStringAsync(endpoint, cancellationToken);
    }

    #endregion

    #region POST Methods

    public async Task<TResponse?> PostAsync<TRequest, TResponse>(
        string endpoint, 
        TRequest data, 
        CancellationToken cancellationToken = default)
    {
        // PostAsJsonAsync serialises data with System.Text.Json web defaults, so property names go
        // out in camelCase.
        var response = await _httpClient.PostAsJsonAsync(endpoint, data, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<TResponse>(cancellationToken);
    }

    /// <summary>
    /// The body of a success reply is never read, so any content, or none, is accepted.
    /// </summary>
    public async Task PostAsync<T>(string endpoint, T data, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsJsonAsync(endpoint, data, cancellationToken);
        response.EnsureSuccessStatusCode();
    }

    #endregion

    #region FormUrlEncoded Methods

    /// <summary>
    /// Отправляет данные в формате FormUrlEncoded
    /// </summary>
    public async Task<TResponse?> PostFormAsync<TResponse>(
        string endpoint, 
        Dictionary<string, string> formData,
        CancellationToken cancellationToken = default)
    {
        // FormUrlEncodedContent percent-encodes each key and value, so {"a":"1 2"} is sent as
        // a=1+2. The using disposes the content only after the awaited send completes.
        using var content = new FormUrlEncodedContent(formData);
        var response = await _httpClient.PostAsync(endpoint, content, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<TResponse>(cancellationToken);
    }

    /// <summary>
    /// Отправляет данные в формате FormUrlEncoded (без ответа)
    /// </summary>
    public async Task PostFormAsync(
        string endpoint, 
        Dictionary<string, string> formData,
        CancellationToken cancellationToken = default)
    {
        using var content = new FormUrlEncodedContent(formData);
        var response = await _httpClient.PostAsync(endpoint, content, cancellationToken);
        response.EnsureSuccessStatusCode();
    }

    #endregion

    #region Multipart Methods

    /// <summary>
    /// Отправляет данные в формате multipart/form-data
    /// </summary>
    public async Task<TResponse?> PostMultipartAsync<TResponse>(
        string endpoint,
        MultipartFormDataContent content,
        CancellationToken cancellationToken = default
        )
    {
        // The caller owns the content, and this method neither builds nor disposes it.
        var response = await _httpClient.PostAsync(endpoint, content, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<TResponse>(cancellationToken);
    }

    /// <summary>
    /// Отправляет данные в формате multipart/form-data (без ответа)
    /// </summary>
    public async Task PostMultipartAsync(
        string endpoint,
        MultipartFormDataContent content,
        CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PostAsync(endpoint, content, cancellationToken);
        response.EnsureSuccessStatusCode();
    }

    /// <summary>
    /// Создает MultipartFormDataContent из словаря и отправляет данные
    /// </summary>
    public async Task<TResponse?> PostFormDataAsync<TResponse>(
        string endpoint,
        Dictionary<string, object> formData,
        CancellationToken cancellationToken = default)
    {
        // Disposing the multipart content also disposes every part added to it, including streams
        // passed in formData, once the awaited post returns.
        using var content = new MultipartFormDataContent();

        foreach (var kvp in formData)
        {
            // Type patterns are tested top to bottom, so a string never reaches default. A null
            // value matches no typed case and falls through to default.
            switch (kvp.Value)
            {
                case string str:
                    content.Add(new StringContent(str), kvp.Key);
                    break;
                case Stream stream:
                    // Stream and byte-array parts get the fixed filename "file", which makes them
                    // file parts in the multipart body.
                    content.Add(new StreamContent(stream), kvp.Key, "file");
                    break;
                case byte[] bytes:
                    content.Add(new ByteArrayContent(bytes), kvp.Key, "file");
                    break;
                case Microsoft.AspNetCore.Components.Forms.IBrowserFile file:
                    // Files larger than 512000 bytes (500 × 1024) make OpenReadStream throw. The
                    // browser file's own name is sent as the part's filename.
                    var fileStream = file.OpenReadStream(maxAllowedSize: 512000);
                    content.Add(new StreamContent(fileStream), kvp.Key, file.Name);
                    break;
                default:
                    // Other values are sent as their ToString text, so the int 42 becomes "42" and
                    // null becomes an empty string.
                    content.Add(new StringContent(kvp.Value?.ToString() ?? ""), kvp.Key);
                    break;
            }
        }

        // Reuses the typed multipart post, so the status check and JSON read behave the same way.
        return await PostMultipartAsync<TResponse>(endpoint, content, cancellationToken);
    }

    /// <summary>
    /// Создает MultipartFormDataContent из словаря и отправляет данные (без ответа)
    /// </summary>
    public async Task PostFormDataAsync(
        string endpoint,
        Dictionary<string, object> formData,
        CancellationToken cancellationToken = default)
    {
        // Only the status counts here: a success reply with an empty or non-JSON body is no error.
        try
        {
            // Reading into object accepts any valid JSON and discards the result. A non-success
            // status still throws HttpRequestException.
            await PostFormDataAsync<object>(endpoint, formData, cancellationToken);
        }
        catch (System.Text.Json.JsonException)
        {
        }
    }
    #endregion

    #region PUT and DELETE Methods

    /// <summary>
    /// PUT mirrors POST: a JSON body goes out, the status is checked, and a JSON body comes back.
    /// </summary>
    public async Task<TResponse?> PutAsync<TRequest, TResponse>(
        string endpoint, 
        TRequest data, 
        CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PutAsJsonAsync(endpoint, data, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<TResponse>(cancellationToken);
    }

    public async Task PutAsync<T>(string endpoint, T data, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.PutAsJsonAsync(endpoint, data, cancellationToken);
        response.EnsureSuccessStatusCode();
    }

    public async Task DeleteAsync(string endpoint, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.DeleteAsync(endpoint, cancellationToken);
        response.EnsureSuccessStatusCode();
    }

    /// <summary>
    /// The typed delete reads a JSON body, so a 204 No Content reply throws JsonException after the
    /// delete has already succeeded.
    /// </summary>
    public async Task<T?> DeleteAsync<T>(string endpoint, CancellationToken cancellationToken = default)
    {
        var response = await _httpClient.DeleteAsync(endpoint, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<T>(cancellationToken);
    }

    #endregion

    #region Safe Methods (with error handling)

    public async Task<ApiResult<T>> GetSafeAsync<T>(string endpoint, CancellationToken cancellationToken = default)
    {
        try
        {
            // Every exception is turned into a Failure carrying ex.Message, including
            // cancellation, network errors and JSON parse errors, so this method never throws.
            var response = await _httpClient.GetAsync(endpoint, cancellationToken);
            
            if (response.IsSuccessStatusCode)
            {
                var data = await response.Content.ReadFromJsonAsync<T>(cancellationToken);
                // Success can carry null Data when the body is the JSON literal null.
                return ApiResult<T>.Success(data);
            }
            
            var error = await response.Content.ReadAsStringAsync(cancellationToken);
            // The failure text combines the status enum name with the raw body, e.g. "HTTP
            // NotFound: missing".
            return ApiResult<T>.Failure($"HTTP {response.StatusCode}: {error}");
        }
        catch (Exception ex)
        {
            return ApiResult<T>.Failure(ex.Message);
        }
    }

    /// <summary>
    /// Safe POST with FormUrlEncoded data
    /// </summary>
    public async Task<ApiResult<T>> PostFormSafeAsync<T>(
        string endpoint,
        Dictionary<string, string> formData,
        CancellationToken cancellationToken = default)
    {
        try
        {
            // Follows the same pattern as GetSafeAsync, but posts URL-encoded form fields. The
            // content is disposed when the try block exits.
            using var content = new FormUrlEncodedContent(formData);
            var response = await _httpClient.PostAsync(endpoint, content, cancellationToken);
            
            if (response.IsSuccessStatusCode)
            {
                var data = await response.Content.ReadFromJsonAsync<T>(cancellationToken);
                return ApiResult<T>.Success(data);
            }
            
            var error = await response.Content.ReadAsStringAsync(cancellationToken);
            return ApiResult<T>.Failure($"HTTP {response.StatusCode}: {error}");
        }
        catch (Exception ex)
        {
            return ApiResult<T>.Failure(ex.Message);
        }
    }

    #endregion
    #region Low-Level Methods (возвращают HttpResponseMessage)

    /// <summary>
    /// GET запрос, возвращает HttpResponseMessage
    /// </summary>
    public async Task<HttpResponseMessage> GetAsync(
        string endpoint, 
        CancellationToken cancellationToken = default)
    {
        // The status is not checked and the body is left unread, so the caller takes ownership of
        // the response and must dispose it. A call without a type argument binds to this overload,
        // not GetAsync<T>.
        return await _httpClient.GetAsync(endpoint, cancellationToken);
    }

    #endregion
}

/// <summary>
/// Properties have private setters and the constructor is private, so instances come only from
/// Success and Failure and cannot change afterwards.
/// </summary>
public class ApiResult<T>
{
    public bool IsSuccess { get; private set; }
    public T? Data { get; private set; }
    public string? ErrorMessage { get; private set; }

    private ApiResult(bool isSuccess, T? data, string? errorMessage)
    {
        IsSuccess = isSuccess;
        Data = data;
        ErrorMessage = errorMessage;
    }

    /// <summary>
    /// Success leaves ErrorMessage null. Since Data may be null in both cases, IsSuccess is what
    /// tells them apart.
    /// </summary>
    public static ApiResult<T> Success(T? data) => new(true, data, null);
    /// <summary>
    /// Failure always leaves Data at default: null for reference types, 0 for int.
    /// </summary>
    public static ApiResult<T> Failure(string errorMessage) => new(false, default, errorMessage);
}
