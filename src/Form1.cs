/*
 * Lets the user choose XML files into the list box, then pick one certificate from the current
 * user's personal store and apply an enveloped XML signature to each listed file.
 * btnSelectFiles_Click fills listFiles with full paths; btnSignFiles_Click reads those paths back
 * and hands each, with the chosen certificate, to SignOneXml, which writes a new file beside the
 * source. The list box is the only state the two handlers share, so files must be selected before
 * signing; signing an empty list reports 0/0.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace KyToKhai
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void btnSelectFiles_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "XML files (*.xml)|*.xml";
                ofd.Multiselect = true;

                if(ofd.ShowDialog() == DialogResult.OK)
                {
                    // Clearing happens only after OK, so cancelling the dialog keeps the previous
                    // selection.
                    listFiles.Items.Clear();
                    foreach (string file in ofd.FileNames)
                    {
                        listFiles.Items.Add(file);
                    }
                }
            }
        }

        /// <summary>
        /// Any missing element, missing id or signing failure throws to the caller before anything
        /// is saved.
        /// </summary>
        private void SignOneXml(string filePath, X509Certificate2 cert)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Whitespace is kept so the saved text matches what was digested; reformatting after
            // signing would break verification.
            xmlDoc.PreserveWhitespace = true;
            xmlDoc.Load(filePath);

            // namespace
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsMgr.AddNamespace("ns", "http://kekhaithue.gdt.gov.vn/TKhaiThue");

            // Lấy HSoKhaiThue
            XmlElement hoSoNode = xmlDoc.SelectSingleNode("//ns:HSoKhaiThue", nsMgr) as XmlElement;
            if (hoSoNode == null) throw new Exception("Không tìm thấy HSoKhaiThue");

            string idHoSo = hoSoNode.GetAttribute("id");
            if (string.IsNullOrEmpty(idHoSo)) throw new Exception("HSoKhaiThue thiếu id");

            // Tạo SignedXml
            SignedXml signedXml = new SignedXml(hoSoNode);
            // A certificate without an RSA private key yields null here, and the failure surfaces
            // at ComputeSignature as a per-file error.
            signedXml.SigningKey = cert.GetRSAPrivateKey();

            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigC14NWithCommentsTransformUrl;
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;

            // The reference points at the element by its id attribute, e.g. id="A1" gives "#A1".
            Reference reference = new Reference("#" + idHoSo);
            // The enveloped transform leaves any Signature inside the referenced element out of
            // the digest.
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.DigestMethod = SignedXml.XmlDsigSHA1Url;
            signedXml.AddReference(reference);

            // KeyInfo
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(cert));
            signedXml.KeyInfo = keyInfo;

            // Ký
            signedXml.ComputeSignature();
            XmlElement signatureElement = signedXml.GetXml();

            // Append vào CKyDTu
            XmlNode root = xmlDoc.DocumentElement;
            // Uses the first CKyDTu anywhere in the document; if none exists one is created under
            // the root in the same namespace, otherwise its content is emptied so only the new
            // signature remains.
            XmlNode ckyNode = xmlDoc.SelectSingleNode("//ns:CKyDTu", nsMgr);
            if (ckyNode == null)
            {
                ckyNode = xmlDoc.CreateElement("CKyDTu", "http://kekhaithue.gdt.gov.vn/TKhaiThue");
                root.AppendChild(ckyNode);
            }
            else
            {
                ckyNode.RemoveAll(); // xóa chữ ký cũ
            }

            ckyNode.AppendChild(signatureElement);

            // For C:\a\tk.xml this gives C:\a\tk_signed.xml.
            string outputFile = Path.Combine(Path.GetDirectoryName(filePath) ?? string.Empty,
                Path.GetFileNameWithoutExtension(filePath) + "_signed" + Path.GetExtension(filePath));
            xmlDoc.Save(outputFile);
        }

        private void btnSignFiles_Click(object sender, EventArgs e)
        {
            try
            {
                X509Certificate2Collection certs;
                using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                {
                    // Opening fails rather than creating the store if it does not exist; that
                    // error reaches the outer catch.
                    store.Open(OpenFlags.OpenExistingOnly);
                    certs = X509Certificate2UI.SelectFromCollection(store.Certificates, "Chọn chứng thư số",
                        "Chọn chứng thư số để ký tờ khai", X509SelectionFlag.SingleSelection);
                }

                // Cancelling the certificate picker returns an empty collection.
                if (certs.Count == 0)
                {
                    MessageBox.Show("Chưa chọn chứng thư số.");
                    return;
                }

                var cert = certs[0]; // lấy chứng thư đầu tiên

                int success = 0;
                foreach (string filePath in listFiles.Items)
                {
                    // Each file has its own try, so one bad file shows its message and the loop
                    // continues; success counts only files that were saved.
                    try
                    {
                        SignOneXml(filePath, cert);
                        success++;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show($"Lỗi khi ký file {filePath}: {ex.Message}");
                    }
                }
                MessageBox.Show($"Hoàn tất! Đã ký thành công {success}/{listFiles.Items.Count} file.");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi ký tờ khai: " + ex.Message);
            }
        }
    }
}
