using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elsazo.CF.MatrixMobileAdHocConsol.Tests
{
    /// <summary>
    /// Shared plumbing: a fresh copy of the stand-in server's data and of the shipped config file,
    /// message boxes answered automatically, and access to the forms' private members.
    /// </summary>
    public static class TestSupport
    {
        public static readonly string OutputDirectory = AppDomain.CurrentDomain.BaseDirectory;

        public static string ServerFile { get { return Path.Combine(OutputDirectory, "MatrixServer.xml"); } }

        /// <summary>
        /// Captions of the message boxes shown since the last Reset, in order.
        /// </summary>
        public static readonly List<string> Shown = new List<string>();

        /// <summary>
        /// The texts of those message boxes, in the same order.
        /// </summary>
        public static readonly List<string> Texts = new List<string>();

        /// <summary>
        /// The answer given to the next message boxes (OK boxes take OK whatever this says).
        /// </summary>
        public static DialogResult Answer = DialogResult.Yes;

        /// <summary>
        /// The quantity typed into the part quantity dialog when a part scan opens it.
        /// </summary>
        public static string Quantity = "1";

        private static Timer s_timer;

        /// <summary>
        /// Lays down the shipped server data and config file again, and forgets earlier dialogs.
        /// </summary>
        public static void Reset()
        {
            string root = RepositoryRoot();
            File.Copy(Path.Combine(root, "stubs", "MatrixServer.xml"), ServerFile, true);
            File.Copy(Path.Combine(root, "src", "MatrixMobileAdHocConsol.exe.config"), Path.Combine(OutputDirectory, "MatrixMobileAdHocConsol.exe.config"), true);
            Shown.Clear();
            Texts.Clear();
            Answer = DialogResult.Yes;
            Quantity = "1";
            if (s_timer == null)
            {
                s_timer = new Timer();
                s_timer.Interval = 50;
                s_timer.Tick += AnswerMessageBoxes;
                s_timer.Start();
            }
        }

        /// <summary>
        /// Reset, then the driver logged in and set up for business unit 1, the customer and
        /// PLANT1, as Login and Setup leave the program.
        /// </summary>
        public static void LogIn(int customerId)
        {
            Reset();
            ConfigurationManager.LoadConfig();
            Controller.LoadProxies();
            Controller.ValidateUser("driver", "driver1");
            Controller.LoadProxies();
            ConfigurationManager.BusinessUnitId = 1;
            ConfigurationManager.CustomerId = customerId;
            ConfigurationManager.LocationAlias = "PLANT1";
            Controller.GetAndSaveConfig(1, customerId);
            MatrixMobileAdHocConsol.SetPreambles();
        }

        /// <summary>
        /// One trip selected and set up the way the main form does after SelectTrip.
        /// </summary>
        public static void SelectTrip(int tripId)
        {
            MatrixMobileAdHocConsol.MultiTrips = null;
            MatrixMobileAdHocConsol.Trip = Controller.GetTripById(tripId);
            Call(new MatrixMobileAdHocConsol(), "SetupTrip");
        }

        private static string RepositoryRoot()
        {
            string dir = OutputDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "MatrixServer.xml")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        private static void AnswerMessageBoxes(object sender, EventArgs e)
        {
            foreach (Form form in new List<Form>(EnumerateOpenForms()))
            {
                if (form is Dialogs.PartQuantity && form.Visible)
                {
                    Field<TextBox>(form, "txtQuantity").Text = Quantity;
                    Click(form, "btnOk_Click");
                }
                if (form.GetType().Name != "MessageBoxForm" || !form.Visible) continue;
                Shown.Add(form.Text);
                Texts.Add(Field<string>(form, "msgbox_text"));
                bool yesNo = false;
                foreach (Control control in form.Controls)
                {
                    if (control is Button && control.Text.Replace("&", "") == "Yes") yesNo = true;
                }
                form.DialogResult = yesNo ? Answer : DialogResult.OK;
            }
        }

        private static IEnumerable<Form> EnumerateOpenForms()
        {
            foreach (Form form in Application.OpenForms) yield return form;
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return method.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Clicks a button handler of a form the way the user would, e.g. Click(login, "btnOk_Click").
        /// </summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }
    }
}
