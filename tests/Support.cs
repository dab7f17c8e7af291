using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using RentaZo.Common.Application;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RentaZo.DocConverters.XML.Tests
{
    /// <summary>
    /// Gives each test a temporary ConfigsPath and folder for its files, and removes both.
    /// </summary>
    public abstract class TempFolderTest : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "xmlfilter-tests-" + Guid.NewGuid().ToString("N"));

        protected TempFolderTest()
        {
            Directory.CreateDirectory(Folder);
            AppPreferences.Instance.ConfigsPath = Path.Combine(Folder, "configs");
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
            UI.ThrowIfFailed();
        }

        protected string WriteFile(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// A stored format named name, made by the given setup.
        /// </summary>
        protected XmlFilterConfiguration_v2 StoreFormat(string name, Action<XmlFilterConfiguration_v2> setup)
        {
            XmlFilterConfiguration_v2 config = new XmlFilterConfiguration_v2(name);
            setup(config);
            config.Save();
            return config;
        }
    }

    static class UI
    {
        // the first error of a handler run inside a modal loop, thrown again outside it
        static Exception error;

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static void ThrowIfFailed()
        {
            Exception e = error;
            error = null;
            if (e != null)
                ExceptionDispatchInfo.Capture(e).Throw();
        }

        static void Run(Form form, Action act)
        {
            try
            {
                act();
            }
            catch (Exception e)
            {
                if (error == null)
                    error = e;
                form.Close();
            }
        }

        /// <summary>
        /// Calls the private event handler of a form or control, as its control would.
        /// </summary>
        public static void Raise(object owner, string handler, EventArgs args = null)
        {
            try
            {
                owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, args ?? EventArgs.Empty });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            ThrowIfFailed();
        }

        /// <summary>
        /// Runs act on the next form of type T once it is shown, from inside its modal loop.
        /// </summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T && form.Visible)
                    {
                        timer.Dispose();
                        Run(form, () => act((T)form));
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Shows the form, runs act while it is shown, and closes it unless act has.
        /// </summary>
        public static DialogResult Show<T>(T form, Action act) where T : Form
        {
            WhenShown<T>(f =>
            {
                act();
                if (f.DialogResult == DialogResult.None)
                    f.Close();
            });
            DialogResult result = form.ShowDialog();
            ThrowIfFailed();
            return result;
        }
    }
}
