/*
 * Obtains and installs an HTTPS certificate for a DuckDNS host name, then binds it to a local
 * port. It reuses a saved PFX if that file is still valid for more than 30 days. Otherwise it runs
 * a Let's Encrypt DNS-01 order through Certes and publishes the challenge TXT record through the
 * DuckDNS update API. The new certificate is written to the shared PFX path, added to the
 * LocalMachine personal store and bound to the port with netsh.
 */
using Certes;
using Certes.Acme;
using Certes.Acme.Resource;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    public static class SslManager
    {
        /// <summary>
        /// The reuse check and the writer both use this one machine-wide path under common
        /// application data.
        /// </summary>
        private static readonly string CertPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR", "ssl_cert.pfx");
        private static readonly string CertPassword = "<CERT_PASSWORD>";

        /// <summary>
        /// Returns false, after logging, when settings are missing, the TXT update fails,
        /// validation is rejected or any exception is caught. Returns true once a certificate has
        /// been stored and the binding step has run.
        /// </summary>
        public static async Task<bool> SertifikayiHazirlaAsync(int port)
        {
            try
            {
                DuckDnsSettings ayarlar = DuckDnsConfig.AyarlariGetir();
                if (string.IsNullOrWhiteSpace(ayarlar.Domain) || string.IsNullOrWhiteSpace(ayarlar.Token))
                {
                    Logger.Kaydet("Sistem", "SSL", "DuckDNS ayarları eksik, SSL oluşturulamaz.");
                    return false;
                }

                // For example, a Domain of "MyHost" gives "myhost.duckdns.org".
                string domain = ayarlar.Domain.ToLower() + ".duckdns.org";

                if (File.Exists(CertPath))
                {
                    var mevcutCert = new X509Certificate2(CertPath, CertPassword, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);
                    // The saved certificate is added to the machine store before binding because
                    // netsh refers to it only by thumbprint. With 30 days or less left, the code
                    // falls through to request a new certificate.
                    if (mevcutCert.NotAfter > DateTime.Now.AddDays(30))
                    {
                        using (var store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
                        {
                            store.Open(OpenFlags.ReadWrite);
                            store.Add(mevcutCert);
                            store.Close();
                        }
                        BindCertificateToPort(mevcutCert.Thumbprint, port);
                        return true;
                    }
                }

                Logger.Kaydet("Sistem", "SSL", "Yeni Let's Encrypt SSL sertifikası alınıyor... Bu işlem 1-2 dakika sürebilir.");
                var acme = new AcmeContext(WellKnownServers.LetsEncryptV2);

                // Passing true accepts the terms of service, and the contact address is built from
                // the domain.
                await acme.NewAccount("admin@" + domain, true);
                var order = await acme.NewOrder(new[] { domain });
                // Only one domain is ordered, so the first authorization is the only one needed.
                var authz = (await order.Authorizations()).First();
                var dnsChallenge = await authz.Dns();

                // The TXT value is derived from the challenge token and the account key.
                string txtValue = acme.AccountKey.DnsTxt(dnsChallenge.Token);

                using (var http = new HttpClient())
                {
                    string txtUrl = $"https://www.duckdns.org/update?domains={ayarlar.Domain}&token={ayarlar.Token}&txt={txtValue}";
                    var response = await http.GetAsync(txtUrl);
                    if (!response.IsSuccessStatusCode)
                    {
                        Logger.Kaydet("Hata", "SSL", "DuckDNS TXT kaydı güncellenemedi.");
                        return false;
                    }
                }

                // The 30-second pause gives the TXT record time to become visible before
                // validation is requested.
                await Task.Delay(30000);

                await dnsChallenge.Validate();

                // Polls up to 10 times at 5-second intervals, which is about 50 seconds. A pending
                // status keeps waiting, Valid stops the loop and Invalid aborts.
                for (int waitCount = 0; waitCount < 10; waitCount++)
                {
                    await Task.Delay(5000);
                    var authzResource = await authz.Resource();
                    if (authzResource.Status.GetValueOrDefault() == AuthorizationStatus.Valid) break;
                    if (authzResource.Status.GetValueOrDefault() == AuthorizationStatus.Invalid)
                    {
                        Logger.Kaydet("Hata", "SSL", "DNS doğrulaması Let's Encrypt tarafından reddedildi.");
                        return false;
                    }
                }

                // The certificate key is a new RSA key, separate from the ACME account key.
                var privateKey = KeyFactory.NewKey(KeyAlgorithm.RS256);
                var cert = await order.Generate(new CsrInfo { CommonName = domain }, privateKey);

                var pfxBuilder = cert.ToPfx(privateKey);
                var pfx = pfxBuilder.Build("VELRELOR SSL", CertPassword);

                // Overwriting the file means the next call's expiry check sees the new
                // certificate.
                File.WriteAllBytes(CertPath, pfx);
                Logger.Kaydet("Sistem", "SSL", "Yeni SSL sertifikası başarıyla indirildi ve kaydedildi.");

                // Reloading with MachineKeySet and PersistKeySet keeps the private key in machine
                // key storage, where the HTTP binding can use it.
                var pfxCert = new X509Certificate2(CertPath, CertPassword, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);

                using (var store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
                {
                    store.Open(OpenFlags.ReadWrite);
                    // Any certificates for this subject name, expired ones included, are removed
                    // first, so repeated renewals do not pile up in the store.
                    var eskiCertler = store.Certificates.Find(X509FindType.FindBySubjectName, domain, false);
                    foreach (var eskiCert in eskiCertler) store.Remove(eskiCert);

                    store.Add(pfxCert);
                    store.Close();
                }

                BindCertificateToPort(pfxCert.Thumbprint, port);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Kaydet("Hata", "SSL", "SSL oluşturulurken hata: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Errors are logged and not rethrown, so the caller still reports success.
        /// </summary>
        private static void BindCertificateToPort(string thumbprint, int port)
        {
            try
            {
                RunProcess("netsh", $"http delete sslcert ipport=0.0.0.0:{port}");
                string guid = "{12345678-1234-1234-1234-123456789012}";
                RunProcess("netsh", $"http add sslcert ipport=0.0.0.0:{port} certhash={thumbprint} appid={guid}");
                Logger.Kaydet("Sistem", "SSL", $"Sertifika {port} portuna başarıyla bağlandı.");
            }
            catch (Exception ex)
            {
                Logger.Kaydet("Hata", "SSL", "Sertifika porta bağlanamadı: " + ex.Message);
            }
        }

        private static void RunProcess(string fileName, string arguments)
        {
            var psi = new ProcessStartInfo { FileName = fileName, Arguments = arguments, RedirectStandardOutput = true, UseShellExecute = false, CreateNoWindow = true };
            // Blocks until the command exits. Only a failure to start the process raises an
            // exception.
            using (var proc = Process.Start(psi)) proc.WaitForExit();
        }
    }
}
