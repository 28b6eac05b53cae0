// Stands in for the picture server (a photo storage service) that OSSPhotoLoader talks to over HTTP,
// on 127.0.0.1. GET /sts issues an access token for an hour; PUT /photo/zone/type/role/name?token=T
// stores the body in the folder as zone/type/role/name; GET /photo/... returns it; GET /list/zone/type/role
// lists a role's photos as {"pictureNameList": [...]}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

public class PictureServer
{
    readonly string m_Folder;
    readonly HashSet<string> m_Tokens = new HashSet<string>();
    readonly HttpListener m_Listener = new HttpListener();

    public PictureServer(string folder)
    {
        m_Folder = folder;
    }

    public static void Main(string[] args)
    {
        PictureServer server = new PictureServer(args[1]);
        server.Start(int.Parse(args[0]));
        Console.WriteLine("PictureServer listening on http://127.0.0.1:" + args[0] + "/, photos in " + args[1]);
        while (true)
            server.Serve(server.m_Listener.GetContext());
    }

    public void Start(int port)
    {
        m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        m_Listener.Start();
    }

    void Serve(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        string[] parts = request.Url.AbsolutePath.Trim('/').Split('/');
        string path = Path.Combine(new[] { m_Folder }.Concat(parts.Skip(1).Select(Path.GetFileName)).ToArray());
        Console.WriteLine("PictureServer " + request.HttpMethod + " " + request.Url.PathAndQuery);
        byte[] body = new byte[0];
        if (parts[0] == "sts")
        {
            string token = Guid.NewGuid().ToString("N");
            m_Tokens.Add(token);
            body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "errorCode", 0 }, { "token", token }, { "expiration", DateTime.Now.AddHours(1).ToString("o") },
            }));
        }
        else if (parts[0] == "photo" && parts.Length == 5 && request.HttpMethod == "PUT")
        {
            if (m_Tokens.Contains(request.QueryString["token"]))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (FileStream file = File.Create(path))
                    request.InputStream.CopyTo(file);
            }
            else
                response.StatusCode = 403;
        }
        else if (parts[0] == "photo" && parts.Length == 5 && File.Exists(path))
            body = File.ReadAllBytes(path);
        else if (parts[0] == "list" && parts.Length == 4)
        {
            string[] names = Directory.Exists(path) ? Directory.GetFiles(path).Select(Path.GetFileName).ToArray() : new string[0];
            body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new Dictionary<string, string[]> { { "pictureNameList", names } }));
        }
        else
            response.StatusCode = 404;
        response.OutputStream.Write(body, 0, body.Length);
        response.Close();
    }
}
