// Stand-in for the author's System.Net.ApiService: a small HTTP server on System.Net.HttpListener.
// Registered classes answer the paths that start with their Route, through their public static
// methods whose Route fits the rest of the path (as a regular expression for methods that take a
// Match); the return value is the reply, as JSON. Other paths get the file under WwwRoot, else 404.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;

namespace System.Net.ApiService
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class RouteAttribute : Attribute
    {
        private string _path;

        public RouteAttribute(string Path)
        {
            _path=Path;
        }

        public string Path
        {
            get
            {
                return _path;
            }
        }
    }

    public class RequestHeader
    {
        private Dictionary<string,string> _query = new Dictionary<string,string>();

        public Dictionary<string,string> Query
        {
            get
            {
                return _query;
            }
        }
    }

    public class RequestEventArgs : EventArgs
    {
    }

    public class HttpApiServer
    {
        private string _wwwRoot;
        private HttpListener _listener = new HttpListener();
        private List<Type> _classes = new List<Type>();

        public event EventHandler<RequestEventArgs> Request;

        public HttpApiServer(string WwwRoot, ushort Port)
        {
            _wwwRoot=WwwRoot;
            _listener.Prefixes.Add("http://+:"+Port+"/");
        }

        public void RegisterClass(Type Class)
        {
            _classes.Add(Class);
        }

        /// <summary>
        /// Starts listening and returns; requests are answered one after another in the background.
        /// </summary>
        public void Start()
        {
            _listener.Start();
            Task.Run(() =>
            {
                while(_listener.IsListening)
                {
                    Answer(_listener.GetContext());
                }
            });
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response=context.Response;
            try
            {
                Request?.Invoke(this, new RequestEventArgs());
                RequestHeader header=new RequestHeader();
                Collections.Specialized.NameValueCollection query=HttpUtility.ParseQueryString(context.Request.Url.Query);
                foreach(string key in query.AllKeys)
                {
                    if(key!=null) header.Query[key]=query[key];
                }

                string path=context.Request.Url.AbsolutePath;
                object reply;
                byte[] body;
                if(Route(path, header, out reply))
                {
                    response.ContentType="application/json";
                    body=Encoding.UTF8.GetBytes(JsonSerializer.Serialize<object>(reply));
                }
                else
                {
                    string file=Path.Combine(_wwwRoot, path.TrimStart('/'));
                    if(!File.Exists(file))
                    {
                        response.StatusCode=404;
                        return;
                    }
                    body=File.ReadAllBytes(file);
                }
                response.OutputStream.Write(body, 0, body.Length);
            }
            catch(Exception ex)
            {
                Diagnostics.Debug.WriteLine(ex);
                response.StatusCode=500;
            }
            finally
            {
                response.Close();
            }
        }

        /// <summary>
        /// Calls the method of a registered class whose routes fit the path; false when none does.
        /// </summary>
        private bool Route(string path, RequestHeader header, out object reply)
        {
            reply=null;
            foreach(Type c in _classes)
            {
                RouteAttribute classRoute=c.GetCustomAttribute<RouteAttribute>();
                if(classRoute==null || !path.StartsWith(classRoute.Path)) continue;
                string rest=path.Substring(classRoute.Path.Length);
                foreach(MethodInfo m in c.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    RouteAttribute route=m.GetCustomAttribute<RouteAttribute>();
                    if(route==null) continue;
                    ParameterInfo[] parameters=m.GetParameters();
                    if(parameters.Length==2 && parameters[1].ParameterType==typeof(Match))
                    {
                        Match mc=Regex.Match(rest, route.Path);
                        if(mc.Success)
                        {
                            reply=m.Invoke(null, new object[] { header, mc });
                            return true;
                        }
                    }
                    else if(rest==route.Path)
                    {
                        reply=m.Invoke(null, new object[] { header });
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
