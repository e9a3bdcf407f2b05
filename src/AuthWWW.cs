/*
 * Posts a form to a URL with an auth key and polls the request each frame from a coroutine. The
 * outcome becomes a Result holding parsed JSON and an ErrorResponse. Send builds and starts the
 * HTTP request, then WaitForThreadResult, run on a shared component, waits for completion and
 * classifies the outcome: no response, HTTP error status, invalid JSON, bad signature, or an
 * "error" object in the body. The callback runs once, from the coroutine, after a result is set.
 */
using System;
using System.Collections;
using UnityEngine;

public class AuthWWW {
    /// <summary>
    /// Fixed codes for local failures (900) and server-side failures (500); IsControlledError tests
    /// codes against these two.
    /// </summary>
    public static readonly ErrorResponse connectionError = new ErrorResponse { code = 900, desc = "No internet connection" };
    public static readonly ErrorResponse serverError = new ErrorResponse { code = 500, desc = "Server error" };
    /// <summary>
    /// AuthWWW is not a MonoBehaviour, so its coroutines run on this component, added to a new
    /// GameObject created once for the class.
    /// </summary>
    private static MonoBehaviour io = new GameObject("AuthWWIO").AddComponent<StaticScript>();

    private readonly WWWForm _form = new WWWForm();
    public readonly AuthWWWForm form;
    public readonly string url;
    public readonly string key;
    public readonly string signatureKey;

    private Result result;
    private HTTP.Request request;

    public AuthWWW(string url) : this(url, string.Empty) { }
    public AuthWWW(string url, string key) : this(url, key, null) { }
    /// <summary>
    /// A null signatureKey turns off signature checking; the two shorter constructors pass an empty
    /// key and null.
    /// </summary>
    public AuthWWW(string url, string key, string signatureKey) {
        this.url = url;
        this.key = key;
        this.signatureKey = signatureKey;
        this.form = new AuthWWWForm(_form);
    }

    public void Send(Action<Result> onComplete) {
        form.AddAuthKey(key);
        // Clearing the previous result before starting matters, because the polling loop stops as
        // soon as result is non-null.
        result = null;
        SendThreaded();
        io.StartCoroutine(WaitForThreadResult(onComplete));
    }

    private void SendThreaded()
    {
        request = new HTTP.Request("POST", url, _form.data);
        // Up to two retries, no caching, and the body is sent URL-encoded from _form's data.
        request.maximumRetryCount = 2;
        request.useCache = false;
        request.SetHeader("Content-type", "application/x-www-form-urlencoded");

        request.Send();
    }

    private IEnumerator WaitForThreadResult(Action<Result> onComplete)
    {
        while (true)
        {
            lock (request)
            {
                if (request.isDone)
                {
                    if (request.response == null)
                    {
                        result = new Result(null, connectionError);
                    }
                    else
                    {
                        // Any status of 400 or above, such as 404 or 503, becomes serverError with
                        // null json.
                        if (request.response.status >= 500 || request.response.status >= 400)
                        {
                            result = new Result(null, serverError);
                        }
                        else
                        {
                            var json = new JSONWrapper(request.response.Text.Trim());
                            var error = new ErrorResponse();
                            if (json.IsValid())
                            {
                                if (signatureKey != null)
                                {
                                    // With a signature key, the body is read as a signed envelope;
                                    // on a valid signature json is replaced by the inner signed
                                    // payload.
                                    var signedJson = new SignedJSON<JSONWrapper>(new JSONWrapper());
                                    signedJson.PopulateFromJSON(json);
                                    if (signedJson.IsSignatureValid(signatureKey))
                                    {
                                        json = signedJson.signedData;
                                        if (!json.Get<ErrorResponse>("error", ref error))
                                        {
                                            error = null;
                                        }
                                    }
                                    else
                                    {
                                        // On a bad signature the outer json is kept but gets an
                                        // "error" entry, so callers reading json also see the
                                        // failure.
                                        json.Put("error", serverError);
                                        error = serverError;
                                    }
                                }
                                else
                                {
                                    // A missing "error" key means success, so error becomes null.
                                    if (!json.Get<ErrorResponse>("error", ref error))
                                    {
                                        error = null;
                                    }
                                }
                            }
                            else
                            {
                                // Unparseable text still yields a Result carrying the invalid
                                // wrapper plus serverError.
                                error = serverError;
                            }
                            result = new Result(json, error);
                        }
                    }
                }
            }
            if (result == null)
            {
                // Not done yet, so check again at the end of the frame.
                yield return new WaitForEndOfFrame();
            }
            else
            {
                break;
            }
        }
        if (onComplete != null) onComplete(result);
    }

    public class Result {
        public readonly JSONWrapper json;
        public readonly ErrorResponse error;

        public Result(JSONWrapper json, ErrorResponse error) {
            this.json = json;
            this.error = error;
        }

        public override string ToString() {
            return string.Format("[Result json:{0} error:{1}]", json, error);
        }
    }

    public class ErrorResponse : IJSONEncodable, IJSONEntity {
        public String desc;
        public int code;

        public ErrorResponse() { }

        /// <summary>
        /// True only for codes other than 900 and 500, that is, errors read from a response body;
        /// code 403 from the server returns true.
        /// </summary>
        public bool IsControlledError() {
            return code != connectionError.code && code != serverError.code;
        }

        public bool IsConnectionError()
        {
            return code == connectionError.code;
        }

        public void PopulateFromJSON(JSONWrapper json) {
            json.Get("desc", ref desc);
            json.Get("code", ref code);
        }

        public override string ToString() {
            return string.Format("[ErrorResponse code:{0} desc:{1}]", code, desc);
        }

        public string ConvertToJSON() {
            var json = new JSONWrapper();
            json.Put("desc", desc);
            json.Put("code", code);
            return json.ConvertToJSON();
        }
    }
}
