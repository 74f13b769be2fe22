// Stand-in for the maker's Elsazo.CF.Dialogs.About: a small form showing the program's title,
// description, version and build date, with an OK button.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elsazo.CF.Dialogs
{
    public class About : Form
    {
        public About(string title, string description, string version, DateTime date)
        {
            Text = "About";
            ClientSize = new Size(240, 200);
            MinimizeBox = false;
            AddLabel(title, 10, new Font("Tahoma", 12F, FontStyle.Bold));
            AddLabel(description, 45, Font);
            AddLabel("Version: " + version, 95, Font);
            AddLabel("Date: " + date.ToShortDateString(), 120, Font);
            Button ok = new Button();
            ok.Text = "Ok";
            ok.Location = new Point(156, 160);
            ok.Size = new Size(74, 28);
            ok.DialogResult = DialogResult.OK;
            Controls.Add(ok);
            AcceptButton = ok;
        }

        private void AddLabel(string text, int top, Font font)
        {
            Label label = new Label();
            label.Text = text;
            label.Font = font;
            label.Location = new Point(10, top);
            label.Size = new Size(220, top == 45 ? 45 : 22);
            Controls.Add(label);
        }
    }
}
