/*
 * Each operation takes two steps. A static factory stores its parameters on a new loader, then the
 * matching coroutine sends the request and yields once per step until the task completes. Results
 * stay on the loader in m_Sucessed and m_PhotoListResult. The token is the exception: it goes to
 * the static stsToken, which UploadPhoto reads later, so a token fetch must finish before an
 * upload. All loaders share one HttpClient.
 */
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Talks HTTP to the picture server at LoginLogic.PictureServerHostUrl: GET /sts gives the access
/// token, PUT /photo/zone/type/role/name stores a photo (with the token), GET /list/zone/type/role
/// lists a role's photos. Each operation is a loader made by a static method and run as a coroutine.
/// </summary>
public class OSSPhotoLoader
{
    /// <summary>
    /// Shared by every loader and replaced whole by each GetStsToken run, whether it succeeds or
    /// not.
    /// </summary>
    public static StSToken stsToken = new StSToken();
    public static string s_MyHeadStr = null;
    private static readonly HttpClient s_Http = new HttpClient();

    private ulong m_RoleId;
    private string m_ZoneId;
    private int m_AuthSessionId;
    private string m_PhotoName;
    private EPhotoType m_PhotoType;

    /// <summary>
    /// Stays false until a coroutine finishes with a task that ran to completion; an HTTP error
    /// status also leaves it false, since Request throws on it.
    /// </summary>
    public bool m_Sucessed = false;
    public PhotoListResult m_PhotoListResult = new PhotoListResult();

    public static OSSPhotoLoader GetStsTokenLoader(ulong roleId, string zoneId, int authSessionId)
    {
        OSSPhotoLoader loader = new OSSPhotoLoader();
        loader.m_RoleId = roleId;
        loader.m_ZoneId = zoneId;
        loader.m_AuthSessionId = authSessionId;
        return loader;
    }

    /// <summary>
    /// Only the name and zone are kept; the type and role come later with the bytes.
    /// </summary>
    public static OSSPhotoLoader UploadPhoto(string photoName, string zoneId)
    {
        OSSPhotoLoader loader = new OSSPhotoLoader();
        loader.m_PhotoName = photoName;
        loader.m_ZoneId = zoneId;
        return loader;
    }

    public static OSSPhotoLoader GetPhotoList(ulong roleId, EPhotoType type, string zoneId)
    {
        OSSPhotoLoader loader = new OSSPhotoLoader();
        loader.m_RoleId = roleId;
        loader.m_PhotoType = type;
        loader.m_ZoneId = zoneId;
        return loader;
    }

    /// <summary>
    /// A failed fetch leaves a token with a nonzero errorCode.
    /// </summary>
    public IEnumerator GetStsToken()
    {
        Task<byte[]> task = Request(HttpMethod.Get, "/sts?roleId=" + m_RoleId + "&zoneId=" + m_ZoneId + "&session=" + m_AuthSessionId, null);
        while (!task.IsCompleted)
        {
            yield return null;
        }
        StSToken token = new StSToken();
        m_Sucessed = task.Status == TaskStatus.RanToCompletion;
        if (m_Sucessed)
        {
            Hashtable json = (Hashtable)MiniJSON.jsonDecode(Encoding.UTF8.GetString(task.Result));
            // The server's errorCode is taken as sent, so a completed request can still carry a
            // nonzero code.
            token.errorCode = Convert.ToInt32(json["errorCode"]);
            token.token = (string)json["token"];
            token.ExpriationTime = Convert.ToDateTime(json["expiration"]);
        }
        else
        {
            token.errorCode = -1;
            GlobalFunc.LogError("[OSSPhotoLoader] GetStsToken: " + task.Exception.InnerException.Message);
        }
        stsToken = token;
    }

    public IEnumerator UploadPhoto(byte[] bytes, EPhotoType type, ulong roleId)
    {
        // An enum value joins the path by name, so the Face type gives /photo/zone/Face/role/name
        // followed by the token query.
        Task<byte[]> task = Request(HttpMethod.Put, "/photo/" + m_ZoneId + "/" + type + "/" + roleId + "/" + m_PhotoName + "?token=" + stsToken.token, bytes);
        while (!task.IsCompleted)
        {
            yield return null;
        }
        m_Sucessed = task.Status == TaskStatus.RanToCompletion;
        if (!m_Sucessed)
        {
            GlobalFunc.LogError("[OSSPhotoLoader] UploadPhoto: " + task.Exception.InnerException.Message);
        }
    }

    public IEnumerator GetPhotoList()
    {
        Task<byte[]> task = Request(HttpMethod.Get, "/list/" + m_ZoneId + "/" + m_PhotoType + "/" + m_RoleId, null);
        while (!task.IsCompleted)
        {
            yield return null;
        }
        m_Sucessed = task.Status == TaskStatus.RanToCompletion;
        if (m_Sucessed)
        {
            Hashtable json = (Hashtable)MiniJSON.jsonDecode(Encoding.UTF8.GetString(task.Result));
            // Names are appended, so running the coroutine twice on one loader lists each name
            // twice.
            foreach (object name in (ArrayList)json["pictureNameList"])
            {
                m_PhotoListResult.pictureNameList.Add((string)name);
            }
        }
        else
        {
            GlobalFunc.LogError("[OSSPhotoLoader] GetPhotoList: " + task.Exception.InnerException.Message);
        }
    }

    // A request ends by itself; the loader holds nothing else.
    public void RelaseLoader()
    {
    }

    private static async Task<byte[]> Request(HttpMethod method, string path, byte[] body)
    {
        // Trailing slashes are trimmed from the host so that the path's own leading slash is the
        // only one between them.
        HttpRequestMessage request = new HttpRequestMessage(method, LoginLogic.loginLogic.PictureServerHostUrl.TrimEnd('/') + path);
        if (body != null)
        {
            request.Content = new ByteArrayContent(body);
        }
        HttpResponseMessage response = await s_Http.SendAsync(request);
        // A non-success status throws here, which faults the task, so the coroutines take their
        // failure branch.
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsByteArrayAsync();
    }
}
