/*
 * These tests run Form1's private SignOneXml method through reflection on small tax-declaration
 * XML files written to a temporary folder, signing with the test.pfx certificate. Each test gets a
 * fresh instance, so its folder starts empty, and Dispose deletes the folder afterwards. Signed
 * output is read back with whitespace preserved, and SignedXml checks it against the same
 * certificate. The tests cover where the signature is placed, that tampering breaks it, that
 * re-signing leaves one signature, and that malformed input fails without writing a file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Xunit;

namespace KyToKhai.Tests
{
    public class Form1Tests : IDisposable
    {
        const string Ns = "http://kekhaithue.gdt.gov.vn/TKhaiThue";
        /// <summary>
        /// The folder name is a new GUID for each test instance, so the final file-listing check
        /// sees only what that test wrote.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        readonly X509Certificate2 cert = new X509Certificate2(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.pfx"), "test");

        public void Dispose() => Directory.Delete(dir, true);

        string Write(string name, string body)
        {
            string path = Path.Combine(dir, name);
            // The body sits inside a root in the Ns default namespace, so unprefixed elements such
            // as ct22 inherit that namespace and must be looked up with it.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<HSoThueDTu xmlns=\"" + Ns + "\">\n" + body + "\n</HSoThueDTu>");
            return path;
        }

        string Declaration(string name) =>
            Write(name, "  <HSoKhaiThue id=\"TK1\">\n    <CTieuTKhaiChinh><ct22>1000</ct22></CTieuTKhaiChinh>\n  </HSoKhaiThue>");

        /// <summary>
        /// SignOneXml is private, so it is reached through reflection on a throwaway Form1
        /// instance.
        /// </summary>
        void Sign(string path)
        {
            using (Form1 form = new Form1())
            {
                try
                {
                    typeof(Form1).GetMethod("SignOneXml", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { path, cert });
                }
                catch (TargetInvocationException e)
                {
                    // Rethrowing the inner exception lets Assert.Throws<Exception>, which matches
                    // the exact type only, see SignOneXml's own exception and message.
                    throw e.InnerException;
                }
            }
        }

        static XmlDocument Load(string path)
        {
            // Keeping whitespace text nodes means canonicalization sees the same content that was
            // signed, so verification does not fail on formatting alone.
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(path);
            return doc;
        }

        bool Verifies(XmlDocument doc)
        {
            SignedXml signedXml = new SignedXml(doc);
            signedXml.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // Passing true checks only the signature value and references, not the certificate
            // chain, so the self-signed test certificate is enough.
            return signedXml.CheckSignature(cert, true);
        }

        [Fact]
        public void StartBuildsTheWindowWithItsIconFromTheResources()
        {
            ApplicationConfiguration.Initialize();
            using (Form1 form = new Form1())
            {
                Assert.Equal("Contoso Company", form.Text);
                Assert.Equal(16, form.Icon.Width);
            }
        }

        [Fact]
        public void SignWritesAVerifyingSignatureInCKyDTuBesideTheInput()
        {
            Sign(Declaration("a.xml"));

            XmlDocument doc = Load(Path.Combine(dir, "a_signed.xml"));
            XmlNode signature = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
            Assert.Equal("CKyDTu", signature.ParentNode.LocalName);
            Assert.Equal(Ns, signature.ParentNode.NamespaceURI);
            Assert.True(Verifies(doc));

            // Changing ct22 from 1000 to 9000 after a successful check shows that the signature
            // covers the declaration's content.
            doc.GetElementsByTagName("ct22", Ns)[0].InnerText = "9000";
            Assert.False(Verifies(doc));
        }

        [Fact]
        public void SigningASignedFileLeavesOneSignature()
        {
            Sign(Declaration("a.xml"));
            // Signing a_signed.xml produces a_signed_signed.xml, and the count of one shows that
            // the earlier Signature was replaced rather than added to.
            Sign(Path.Combine(dir, "a_signed.xml"));

            XmlDocument doc = Load(Path.Combine(dir, "a_signed_signed.xml"));
            Assert.Equal(1, doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).Count);
            Assert.True(Verifies(doc));
        }

        [Theory]
        [InlineData("<Khac/>", "Không tìm thấy HSoKhaiThue")]
        [InlineData("<HSoKhaiThue><ct22>1</ct22></HSoKhaiThue>", "HSoKhaiThue thiếu id")]
        public void ADeclarationWithoutHSoKhaiThueOrItsIdThrowsAndWritesNothing(string body, string message)
        {
            string path = Write("bad.xml", body);

            Assert.Equal(message, Assert.Throws<Exception>(() => Sign(path)).Message);
            // Only the input file is left in the folder, so a failed signing wrote no _signed
            // output.
            Assert.Equal(new[] { path }, Directory.GetFiles(dir));
        }
    }
}
