// Stand-in for the Windows certificate picker, which Mono's System.Security leaves unimplemented:
// a plain modal Windows Forms dialog listing the certificates by subject and expiry date.
// Compiled into the program only off Windows (see src/KyToKhai.csproj).
using System.Drawing;
using System.Windows.Forms;

namespace System.Security.Cryptography.X509Certificates
{
    public static class X509Certificate2UI
    {
        public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates,
            string title, string message, X509SelectionFlag selectionFlag)
        {
            X509Certificate2Collection selected = new X509Certificate2Collection();
            using (Form dialog = new Form())
            {
                dialog.Text = title;
                dialog.ClientSize = new Size(520, 260);
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.MinimizeBox = dialog.MaximizeBox = false;

                Label label = new Label { Text = message, Location = new Point(12, 12), Size = new Size(496, 20) };
                ListBox list = new ListBox { Location = new Point(12, 36), Size = new Size(496, 170) };
                // Any selectionFlag other than MultiSelection gives single selection here, whereas
                // the .NET Framework method throws ArgumentException for an out-of-range flag.
                list.SelectionMode = selectionFlag == X509SelectionFlag.MultiSelection
                    ? SelectionMode.MultiExtended : SelectionMode.One;
                // A null collection fails here with NullReferenceException, whereas the .NET
                // Framework method throws ArgumentNullException before showing anything.
                foreach (X509Certificate2 cert in certificates)
                {
                    list.Items.Add(cert.Subject + "  (hết hạn " + cert.NotAfter.ToShortDateString() + ")");
                }

                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(332, 218), Size = new Size(84, 30) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(424, 218), Size = new Size(84, 30) };
                dialog.Controls.AddRange(new Control[] { label, list, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    foreach (int index in list.SelectedIndices)
                    {
                        selected.Add(certificates[index]);
                    }
                }
            }
            return selected;
        }
    }
}
