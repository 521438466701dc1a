// Stand-in for NanUI / ChromiumFX, written for this project. No browser engine runs here: a Formium is
// a plain form that shows one button per function the program registers on GlobalObject, labelled
// with the text of the page element whose onclick calls it, one text box whose text is passed as the
// string argument, and a log of every ExecuteJavascript call. LoadHandler.OnLoadEnd (main frame) is
// raised once the form is shown.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Chromium;
using Chromium.Event;
using Chromium.Remote;
using Chromium.Remote.Event;
using Chromium.WebBrowser;

namespace NetDimension.NanUI
{
    public static class Bootstrap
    {
        /// <summary>
        /// Both callbacks get fresh objects that are then discarded, and true comes back every
        /// time. NanUI's Load starts the Chromium runtime with those settings.
        /// </summary>
        public static bool Load(Action<CfxSettings> settings = null, Action<CfxCommandLine> commandLine = null)
        {
            settings?.Invoke(new CfxSettings());
            commandLine?.Invoke(new CfxCommandLine());
            return true;
        }
    }

    public class Formium : Form
    {
        readonly string pagePath;
        readonly List<string> javascriptLog = new List<string>();
        readonly TextBox argument = new TextBox { Dock = DockStyle.Top };
        readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        readonly ListBox log = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };

        public JSObject GlobalObject { get; } = new JSObject();
        public LoadHandler LoadHandler { get; } = new LoadHandler();
        public Image SplashImage { get; set; }
        public ImageLayout SplashImageLayout { get; set; }
        public Color ActiveBorderColor { get; set; }

        public Formium(string url)
        {
            pagePath = url.Replace('\\', '/');
            Controls.Add(log);
            Controls.Add(argument);
            Controls.Add(buttons);
        }

        /// <summary>Every script the program sent to the page, in order.</summary>
        public IList<string> JavascriptLog
        {
            get { lock (javascriptLog) return javascriptLog.ToList(); }
        }

        public void ExecuteJavascript(string code)
        {
            lock (javascriptLog) javascriptLog.Add(code);
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(new Action(() => { log.Items.Add(code); log.TopIndex = log.Items.Count - 1; }));
        }

        public void RequireUIThread(Action action)
        {
            if (InvokeRequired) Invoke(action); else action();
        }

        /// <summary>Calls a registered function, as the page's script would: "my.shouye" or "shouye".</summary>
        public void Call(string name, params string[] args)
        {
            GlobalObject.Find(name).Raise(args);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (WindowState == FormWindowState.Maximized) Bounds = Screen.PrimaryScreen.WorkingArea; // also without a window manager
            var labels = new Dictionary<string, string>();
            if (File.Exists(pagePath))
                foreach (Match m in Regex.Matches(File.ReadAllText(pagePath), "<(\\w+)[^>]*onclick=\"[^\"]*?(\\w+)\\.(\\w+)\\([^>]*>([^<]*)<"))
                    labels[m.Groups[2].Value + "." + m.Groups[3].Value] = m.Groups[4].Value.Trim();
            foreach (var name in GlobalObject.Names())
            {
                string label;
                if (!labels.TryGetValue(name, out label) || label == "") label = name;
                var b = new Button { Text = label, Name = name, AutoSize = true };
                b.Click += (s, a) => Call(name, argument.Text);
                buttons.Controls.Add(b);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            LoadHandler.RaiseLoadEnd(this);
        }
    }
}

namespace Chromium
{
    public enum CfxLogSeverity { Default, Verbose, Info, Warning, Error, Disable }

    public class CfxSettings
    {
        public CfxLogSeverity LogSeverity { get; set; }
        public string AcceptLanguageList { get; set; }
        public string Locale { get; set; }
    }

    public class CfxCommandLine
    {
        public List<string> Switches { get; } = new List<string>();
        /// <summary>
        /// Switches are only collected here. In ChromiumFX they are appended to the command line
        /// the browser processes start with.
        /// </summary>
        public void AppendSwitch(string name) { Switches.Add(name); }
    }
}

namespace Chromium.Event
{
    public class CfxFrame
    {
        public bool IsMain { get; internal set; }
    }

    public class CfxOnLoadEndEventArgs : EventArgs
    {
        public CfxFrame Frame { get; internal set; }
    }

    public delegate void CfxOnLoadEndEventHandler(object sender, CfxOnLoadEndEventArgs e);
}

namespace Chromium.Remote
{
    public class CfrV8Value
    {
        readonly string value;
        public CfrV8Value(string value) { this.value = value; }
        /// <summary>
        /// Any non-null value counts as a string, since this stub builds values from strings only.
        /// A ChromiumFX V8 value can also be a number, boolean, object or null.
        /// </summary>
        public bool IsString { get { return value != null; } }
        public string StringValue { get { return value; } }
    }
}

namespace Chromium.Remote.Event
{
    public class CfrV8HandlerExecuteEventArgs : EventArgs
    {
        public CfrV8Value[] Arguments { get; internal set; }
    }

    public delegate void CfrV8HandlerExecuteEventHandler(object sender, CfrV8HandlerExecuteEventArgs e);
}

namespace Chromium.WebBrowser
{
    public class LoadHandler
    {
        public event CfxOnLoadEndEventHandler OnLoadEnd;

        internal void RaiseLoadEnd(object sender)
        {
            OnLoadEnd?.Invoke(sender, new CfxOnLoadEndEventArgs { Frame = new CfxFrame { IsMain = true } });
        }
    }

    public class JSObject
    {
        readonly Dictionary<string, JSObject> objects = new Dictionary<string, JSObject>();
        readonly Dictionary<string, JSFunction> functions = new Dictionary<string, JSFunction>();

        public JSObject AddObject(string name)
        {
            var o = new JSObject();
            objects[name] = o;
            return o;
        }

        public JSFunction AddFunction(string name)
        {
            var f = new JSFunction();
            functions[name] = f;
            return f;
        }

        internal IEnumerable<string> Names()
        {
            return objects.SelectMany(o => o.Value.functions.Keys.Select(f => o.Key + "." + f));
        }

        internal JSFunction Find(string name)
        {
            if (!name.Contains(".")) return objects.Values.Select(o => o.functions.TryGetValue(name, out var f) ? f : null).First(f => f != null);
            var parts = name.Split('.');
            return objects[parts[0]].functions[parts[1]];
        }
    }

    public class JSFunction
    {
        public event CfrV8HandlerExecuteEventHandler Execute;

        internal void Raise(string[] args)
        {
            Execute?.Invoke(this, new CfrV8HandlerExecuteEventArgs { Arguments = args.Select(a => new CfrV8Value(a)).ToArray() });
        }
    }
}
