/*
 * Answers chat and voice requests from the ERP user. It tries local handling first and only then
 * calls a Gemini-style generateContent endpoint at the configured server address, turning the
 * reply into actions on the main form. SendMessageAsync first calls TryProcessLocalActionAsync,
 * which runs a customer/stock search and keeps its candidate lists in static fields, so a later
 * reply such as "2" or a surname picks from them; fixed SQL summaries and a module opener follow.
 * Without a local result, the message joins ChatHistory and is posted with tool declarations and a
 * system prompt built around the cached database schema. The request shape steps down on HTTP 400,
 * and the model rotates through a fallback list on quota or availability errors. Tool calls run
 * through ExecuteFunctionAsync and go back to the model as function responses, while plain text is
 * cleaned and scanned for [KOMUT:...] blocks; SendAudioAsync reuses the local and text-command
 * paths for a spoken transcript.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LORBETOR._4
{
    /// <summary>
    /// Per-instance state is the HTTP client, the cached schema text, the conversation history and
    /// the current model name. The customer and stock candidate lists below are static, so a
    /// pending selection is shared by every instance and every caller in the process.
    /// </summary>
    public class AIAssistantHelper
    {
        /// <summary>
        /// The key file sits under the machine-wide application data folder, in a VELRELOR
        /// subfolder, so every Windows account on the machine reads and writes the same key through
        /// GetApiKey and SaveApiKey.
        /// </summary>
        private static readonly string ApiKeyPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "VELRELOR", "api_config.txt");

        /// <summary>
        /// One client is created per helper and reused for every chat and audio request; its
        /// 30-second timeout is what raises the TaskCanceledException handled in SendMessageAsync.
        /// </summary>
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Stays null until the first successful schema read; a failed read returns an error text
        /// without assigning this field, so the next call tries the database again.
        /// </summary>
        private string _cachedSchema;

        /// <summary>
        /// Each entry is an anonymous object shaped like a generateContent content item (role plus
        /// parts array) and is serialized as-is into every request, so anything added here is
        /// resent on later turns; entries are only appended in this class, and a caller can start a
        /// fresh conversation by assigning a new list.
        /// </summary>
        public List<object> ChatHistory { get; set; } = new List<object>();

        // Çalışan fallback aktif model
        public string CurrentModel { get; set; } = "models/gemini-2.5-flash";

        // Fallback sırası — bu modeller tam modelId'si ile çağrılacak
        private static readonly string[] FALLBACK_MODELS = new[]
        {
            "models/gemini-2.5-flash",
            "models/gemini-flash-latest",
            "models/gemini-3.5-flash",
            "models/gemini-2.5-pro"
        };

        // Fallback geçişi bildirimi için event
        public event Action<string> OnModelChanged;

        // Agentic döngüsü max iterasyon sınırı (sonsuz döngü önleme)
        private const int MAX_FUNCTION_ITERATIONS = 5;

        /// <summary>
        /// Creates the shared HTTP client; no network or database work happens until a message is
        /// sent.
        /// </summary>
        public AIAssistantHelper()
        {
            _httpClient = new HttpClient();
            _httpClient.Timeout = TimeSpan.FromSeconds(30);
        }

        // Şu anki modelden sonra gelen ilk çalışan fallback'i döndür
        private string FindAvailableFallback(string currentModel)
        {
            // Walks the fixed list looking for the current model and returns the entry right after
            // it. Example: current "models/gemini-2.5-flash" returns "models/gemini-flash-latest";
            // current "models/gemini-2.5-pro" (last) falls out of the loop and the next check
            // returns the first entry, so the rotation wraps around.
            bool found = false;
            foreach (string m in FALLBACK_MODELS)
            {
                if (m == currentModel) { found = true; continue; }
                if (found) return m;
            }
            // CurrentModel listede yoksa baştan başla
            if (FALLBACK_MODELS.Length > 0 && currentModel != FALLBACK_MODELS[0])
                return FALLBACK_MODELS[0];
            // Reached only when the current model equals the first entry and the loop found no
            // later entry, which with the present four-entry list does not happen because the loop
            // already returned the second entry.
            if (FALLBACK_MODELS.Length > 1)
                return FALLBACK_MODELS[1];
            // With four entries null is not produced, so repeated quota errors keep rotating
            // models until SendMessageAsync's nine-round limit ends the loop.
            return null;
        }
        /// <summary>
        /// An absent file yields an empty string, which SendMessageAsync and SendAudioAsync treat
        /// as "not configured"; Trim drops a trailing newline or spaces left by hand-editing the
        /// file.
        /// </summary>
        public static string GetApiKey()
        {
            if (!File.Exists(ApiKeyPath)) return string.Empty;
            return File.ReadAllText(ApiKeyPath).Trim();
        }

        /// <summary>
        /// Creates the VELRELOR folder on first save and overwrites the whole file; the key is
        /// written untrimmed, and trimming happens only when it is read back.
        /// </summary>
        public static void SaveApiKey(string key)
        {
            string dir = Path.GetDirectoryName(ApiKeyPath);
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(ApiKeyPath, key);
        }

        /// <summary>
        /// Builds a one-line text of every table and its columns for the system prompt. Example:
        /// rows (T1,a), (T1,b), (T2,c) produce "T1 (a, b); T2 (c);".
        /// </summary>
        private string GetDatabaseSchema()
        {
            // The schema is read once per helper instance; ClearSchemaCache is the only way to
            // force a re-read after tables change.
            if (_cachedSchema != null) return _cachedSchema;

            try
            {
                StringBuilder schemaBuilder = new StringBuilder();
                using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The ORDER BY groups all columns of a table together in their declared order;
                    // the lastTable comparison below relies on that grouping to open a new "Table
                    // (" block only once per table.
                    using (SqlCommand cmd = new SqlCommand(@"SELECT TABLE_NAME, COLUMN_NAME 
                                   FROM INFORMATION_SCHEMA.COLUMNS 
                                   WHERE TABLE_NAME NOT LIKE 'sys%' AND TABLE_NAME NOT LIKE 'vw_%'
                                   ORDER BY TABLE_NAME, ORDINAL_POSITION", conn))
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            string lastTable = "";
                            while (reader.Read())
                            {
                                string tableName = reader.GetString(0);
                                string columnName = reader.GetString(1);
                                // A changed table name closes the previous block with "); " unless
                                // this is the very first row, then starts "Name (firstColumn".
                                if (tableName != lastTable)
                                {
                                    if (lastTable != "") schemaBuilder.Append("); ");
                                    schemaBuilder.Append($"{tableName} ({columnName}");
                                    lastTable = tableName;
                                }
                                else
                                {
                                    schemaBuilder.Append(", " + columnName);
                                }
                            }
                            // Closes the final block; with no rows at all nothing is appended and
                            // an empty string is cached.
                            if (lastTable != "") schemaBuilder.Append(");");
                        }
                    }
                }
                _cachedSchema = schemaBuilder.ToString();
                return _cachedSchema;
            }
            catch (Exception ex)
            {
                // The message is returned in place of the schema and ends up inside the system
                // prompt; it is not cached, so the next call retries.
                return "Şema okunamadı: " + ex.Message;
            }
        }

        /// <summary>
        /// Only resets the schema; ChatHistory, CurrentModel and the static candidate lists are
        /// left as they are.
        /// </summary>
        public void ClearSchemaCache()
        {
            _cachedSchema = null;
        }

        /// <summary>
        /// Returns text for the chat window. A local match is returned without calling the API;
        /// otherwise the loop posts ChatHistory, runs any requested tool and feeds its result back,
        /// until the model answers with plain text, an error ends the call, or nine rounds pass.
        /// </summary>
        public async Task<string> SendMessageAsync(string message)
        {
            // 0. Önce yerel otomasyon komutlarını dene (Google API olmadan anında)
            string localResult = await TryProcessLocalActionAsync(message);
            // A local answer is still written into ChatHistory as a user/model pair, so a later
            // API call sees what was already handled.
            if (!string.IsNullOrEmpty(localResult))
            {
                ChatHistory.Add(new { role = "user", parts = new[] { new { text = message } } });
                ChatHistory.Add(new { role = "model", parts = new[] { new { text = localResult } } });
                return localResult;
            }

            string apiKey = GetApiKey();
            // The message is not added to history when the key is missing, so the next attempt
            // starts from the same history.
            if (string.IsNullOrEmpty(apiKey))
            {
                return "⚠️ Lütfen 'AI Ayarları' menüsünden ücretsiz Google Gemini API anahtarınızı giriniz.";
            }

            // The user turn is appended before the request; if the request later fails, it stays
            // in history and is resent on the next call.
            ChatHistory.Add(new
            {
                role = "user",
                parts = new[] { new { text = message } }
            });

            // The key travels as a query parameter and the model id comes from CurrentModel; the
            // URL is rebuilt only when a fallback changes the model.
            string url = $"{SistemParametreleri.Guncel.YapayZekaSunucuAdresi}/v1beta/{CurrentModel}:generateContent?key={apiKey}";

            // Declares four tools in the schema format of the API (uppercase OBJECT, STRING and
            // NUMBER type names); each name must match a case in ExecuteFunctionAsync, otherwise
            // the model gets an "unknown function" result back.
            var toolsDefinition = new[]
            {
                new
                {
                    function_declarations = new object[]
                    {
                        new
                        {
                            name = "SorguCalistir",
                            description = "Veritabanından bilgi almak, cari bakiye, stok sayısı, kasa toplamı sorgulamak için SELECT sorgusu çalıştırır. SADECE SELECT kullanılabilir.",
                            parameters = new
                            {
                                type = "OBJECT",
                                properties = new
                                {
                                    sqlKodu = new { type = "STRING", description = "Çalıştırılacak SELECT SQL sorgusu" }
                                },
                                required = new[] { "sqlKodu" }
                            }
                        },
                        new
                        {
                            name = "EkranAc",
                            description = "VELRELOR içerisindeki herhangi bir modül/ekranı doğrudan açar. Kullanıcı stok birleştirme, depo, cari, kasa, fatura, teklif, yedek veya herhangi bir ekranı açmak istediğinde KESİNLİKLE bunu çağır.",
                            parameters = new
                            {
                                type = "OBJECT",
                                properties = new
                                {
                                    ekranAdi = new { type = "STRING", description = "Açılacak ekranın modül adı: StokBirlestir, CariBirlestir, Depolar, Stoklar, Cariler, Kasa, HizliSatis, YeniFis, Fisler, Cekler, Senetler, ZRaporu, Barkod, Raporlar, Dashboard, Yedekleme, Loglar, SqlScript, Parametreler, Ayarlar, Firma, MobilAyarlar, Teklifler, Bekleyenler, Teslimat, Yukleme, EIslemler, Lisans, Guncelleme" }
                                },
                                required = new[] { "ekranAdi" }
                            }
                        },
                        new
                        {
                            name = "HareketFormuHazirla",
                            description = "Yeni bir satış, alış, tahsilat veya ödeme işlemi yapmak için ekranda hazır doldurulmuş bir hareket giriş formu açar.",
                            parameters = new
                            {
                                type = "OBJECT",
                                properties = new
                                {
                                    cariAdi = new { type = "STRING", description = "Cari hesap adı veya bir kısmı" },
                                    aciklama = new { type = "STRING", description = "İşlem açıklaması" },
                                    miktar = new { type = "NUMBER", description = "Miktar (adet)" },
                                    fiyat = new { type = "NUMBER", description = "Birim fiyatı (TL)" }
                                },
                                required = new[] { "cariAdi", "aciklama", "miktar", "fiyat" }
                            }
                        },
                        new
                        {
                            name = "CariHareketleriniAc",
                            description = "Belirli bir cari hesabın (müşteri/tedarikçi) geçmiş hareketlerini, ekstresini veya detaylarını ekranda fiziksel olarak açar.",
                            parameters = new
                            {
                                type = "OBJECT",
                                properties = new
                                {
                                    cariAdi = new { type = "STRING", description = "Hareketleri açılacak cari hesabın adı veya bir kısmı" }
                                },
                                required = new[] { "cariAdi" }
                            }
                        }
                    }
                }
            };

            // Served from _cachedSchema after the first successful read, so this costs a database
            // round trip only on the first message or after ClearSchemaCache.
            string schema = GetDatabaseSchema();

            // Metin tabanlı komut talimatı (tüm modeller destekler)
            string textCommandInstructions = "\n\nKOMUT FORMATI:\nBir işlem yapmak istediğinde cevabının İÇİNE aşağıdaki formatlardan birini yaz:\n- Ekran açmak için: [KOMUT:EkranAc:ekranAdı]\n- Belirli bir cariyi bulup hareket/tahsilat/ekstre açmak için: [KOMUT:CariIslem:cariAdı:islemTürü] (islemTürü: hareket, tahsilat, ekstre)\n- SQL sorgusu ile veri çekmek için: [KOMUT:SorguCalistir:SELECT sorgusu]\nKomutu cevabına iliştirdikten sonra yöneticiye kısa, net ve saygılı bir onay metni yaz.";

            // The module names listed here are what the model sends to EkranAc. A native tool call
            // routes them through ExecuteEkranAcDirect's substring matching, while a
            // [KOMUT:EkranAc:...] text command goes to AnaForm.AsistanModulAc instead.
            string systemPromptText = "Sen VELRELOR ERP ve Ön Muhasebe Sisteminin Baş Yapay Zeka Yöneticisi ve Dijital Asistanısın.\nAdın 'VELRELOR Asistanı'. Tıpkı Google Antigravity gibi ultra zeki, proaktif, çözüm odaklı ve ERP sistemine %100 hakimsin.\n\nTEMEL YETENEKLERİN VE KİŞİLİĞİN:\n1. DOĞAL VE ZEKİ DİYALOG: Kullanıcı seninle serbestçe sohbet edebilir ('Merhaba', 'Nasılsın', 'Bugün durumlar nasıl', 'Kolay gelsin', 'Hava nasıl'). Asla robotik veya ezbere konuşma; son derece akıllı, saygılı, sıcakkanlı ve profesyonel Türkçe konuş.\n2. PROAKTİF VE ÇÖZÜM ODAKLI: Asla 'bunu yapamam', 'sistem izin vermiyor' gibi mazeretler üretme. Kullanıcının istediği ekranı aç, aradığı carisini bul, hareketini hazırla veya veritabanını sorgulayarak net rakamlarla cevap ver.\n3. VERİTABANI VE İŞ HAKİMİYETİ: Müşteri alacakları, tedarikçi borçları, kasa mevcudu, stok seviyeleri ve günlük hareketlerin tümüne hakimsin.\n   - Bakiye veya finans sorulduğunda `SorguCalistir` aracını çağır veya `[KOMUT:SorguCalistir:SELECT ...]` kullan.\n   - Örnek: 'Kasada ne kadar var?' -> Kasa mevcudunu sorgula ve yöneticiye net rakamı TL olarak özetle.\n   - Örnek: 'En çok alacağımız olan 5 kişi kim?' -> Cariler tablosundan en yüksek bakiyelileri listele.\n4. EKRAN AÇMA VE EYLEM:\n   Kullanıcı herhangi bir işlem veya modül istediğinde cevabının içine komutu ekle:\n   - Modül açmak için: [KOMUT:EkranAc:ekranAdı]\n   - Belirli bir cariyi bulup işlem yapmak için: [KOMUT:CariIslem:cariAdı:islemTürü] (islemTürü: hareket, tahsilat, ekstre)\n   - Örnek: 'Carilerden Keremi bul ve hareket girelim' -> [KOMUT:CariIslem:Kerem:hareket]\n   - Örnek: 'Stok birleştirelim' -> [KOMUT:EkranAc:StokBirlestir]\n\nAÇABİLECEĞİN EKRANLAR (EkranAc Modülleri):\n- StokBirlestir: Stok Kartı Birleştirme\n- CariBirlestir: Cari Hesap Birleştirme\n- Depolar: Depo ve Envanter Yönetimi\n- Stoklar: Stok Kartları Listesi\n- Cariler: Cari Hesap Yönetimi\n- Kasa: Kasa Yönetimi ve Nakit Giriş/Çıkış\n- HizliSatis: Hızlı Satış POS Ekranı\n- YeniFis: Satış Fişi / Fatura Girişi\n- Fisler: Fiş ve Faturalar Listesi\n- Cekler: Çek Portföyü\n- Senetler: Senet Portföyü\n- ZRaporu: Gün Sonu Z Raporu Kapanış Ekranı\n- Barkod: Barkod ve Etiket Basımı\n- Raporlar: Veri Ambarı Raporlama\n- Dashboard: Finansal Gösterge Paneli\n- Yedekleme: SQL Veritabanı Yedekleme\n- Loglar: Sistem Güvenlik ve İşlem Logları\n- SqlScript: SQL Script Konsolu\n- Parametreler: Sistem Parametre Ayarları\n- Ayarlar: Kullanıcı Ayarları\n- Lisans: Lisans ve Paketler\n- Guncelleme: Sürüm Güncelleme Merkezi\n\nVERİTABANI ŞEMASI:\n" + schema + "\n\nYÖNETİCİYE HİTAP:\nKullanıcı senin yöneticin ve patronundur. Saygılı, güven veren, net ve çözüm odaklı yanıtlar ver.";

            // Gathers text the model sent alongside tool calls, plus the bracketed fallback notes,
            // so it can be prepended to the final answer or an error message.
            string collectedText = "";
            // The level only goes up on HTTP 400 and goes back to 1 whenever the model changes;
            // each level drops something the previous request carried.
            int requestLevel = 1; // 1: native tools + sys_instr, 2: native tools, 3: fallback history

            // The nine rounds are shared among format downgrades, model fallbacks and tool-call
            // turns. Example: two 400 responses and one fallback use three rounds before any
            // answer arrives.
            for (int iteration = 0; iteration < 9; iteration++)
            {
                string jsonString;
                // Level 1 sends tools and a system_instruction. The camelCase naming policy only
                // lowercases the first letter, so names such as system_instruction and
                // function_declarations reach the server unchanged.
                if (requestLevel == 1)
                {
                    jsonString = JsonSerializer.Serialize(new
                    {
                        contents = ChatHistory,
                        tools = toolsDefinition,
                        system_instruction = new { parts = new[] { new { text = systemPromptText } } }
                    }, new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
                }
                else if (requestLevel == 2)
                {
                    // Level 2 leaves out the tools and appends the [KOMUT:...] instructions, so
                    // the model asks for actions as text for ProcessTextCommands instead of as
                    // native function calls.
                    jsonString = JsonSerializer.Serialize(new
                    {
                        contents = ChatHistory,
                        system_instruction = new { parts = new[] { new { text = systemPromptText + textCommandInstructions } } }
                    }, new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
                }
                else
                {
                    // Level 3 sends no system_instruction at all; the prompt travels as a
                    // synthetic user turn followed by a canned model acknowledgement. This list is
                    // rebuilt every round and never stored in ChatHistory.
                    var fallbackContents = new List<object>();
                    fallbackContents.Add(new { role = "user", parts = new[] { new { text = "SİSTEM TALİMATI: " + systemPromptText + textCommandInstructions } } });
                    fallbackContents.Add(new { role = "model", parts = new[] { new { text = "Anladım, VELRELOR asistanı olarak hazırım." } } });
                    fallbackContents.AddRange(ChatHistory);

                    jsonString = JsonSerializer.Serialize(new
                    {
                        contents = fallbackContents
                    }, new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
                }

                try
                {
                    // A fresh StringContent is built each round because the payload changes with
                    // requestLevel and with any tool results added to history.
                    HttpResponseMessage response = await _httpClient.PostAsync(url, new StringContent(jsonString, Encoding.UTF8, "application/json"));
                    string responseBody = await response.Content.ReadAsStringAsync();

                    // Error handling order is: 400 raises the level first; at level 3, or for any
                    // other code, the fallback test decides; otherwise the call ends with an error
                    // text.
                    if (!response.IsSuccessStatusCode)
                    {
                        // Tool dönüşüm hatası (400) — bir üst seviyeye geç
                        if (response.StatusCode == System.Net.HttpStatusCode.BadRequest && requestLevel < 3)
                        {
                            // continue re-serializes the same history in the next, simpler shape
                            // on the same model.
                            requestLevel++;
                            continue;
                        }

                        // Kota/sunucu/404 hatası — otomatik fallback modele geç
                        bool shouldFallback = response.StatusCode == (System.Net.HttpStatusCode)429
                            || response.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable
                            || response.StatusCode == System.Net.HttpStatusCode.NotFound
                            || responseBody.Contains("quota")
                            || responseBody.Contains("429")
                            || responseBody.Contains("503")
                            || responseBody.Contains("404")
                            || responseBody.Contains("NotFound")
                            || responseBody.Contains("RESOURCE_EXHAUSTED")
                            || responseBody.Contains("high demand");

                        // Besides status codes 429, 503 and 404, the test also looks for
                        // substrings in the body, so for example a level-3 400 whose body contains
                        // "RESOURCE_EXHAUSTED" also triggers a model switch.
                        if (shouldFallback)
                        {
                            // The note records which model failed and how, and it ends up in the
                            // final error text under "Debug".
                            collectedText += $" [Fallback Denemesi: {CurrentModel} -> {response.StatusCode}]";
                            // Picks the entry after the current model; see FindAvailableFallback
                            // for the wrap-around.
                            string nextModel = FindAvailableFallback(CurrentModel);
                            if (nextModel != null)
                            {
                                // The new model is stored on the instance, so later messages and
                                // SendAudioAsync start from it instead of the default.
                                CurrentModel = nextModel;
                                url = $"{SistemParametreleri.Guncel.YapayZekaSunucuAdresi}/v1beta/{CurrentModel}:generateContent?key={apiKey}";
                                // Subscribers are told about every switch, for example to show the
                                // active model in the UI.
                                OnModelChanged?.Invoke(CurrentModel);
                                // Resets to the richest request shape because the new model may
                                // accept tools that the old one rejected.
                                requestLevel = 1; // Yeni modelde en üstten dene
                                continue;
                            }
                        }

                        // Built when there is no fallback left or the error is not one that
                        // qualifies for a fallback; any text already collected is returned before
                        // the warning.
                        string errMsg = "Yapay Zeka API'sine şu an ulaşılamıyor. (Hata Kodu: " + response.StatusCode.ToString() + " | Son Denediği Model: " + CurrentModel + ")\nGoogle sunucularında geçici bir yoğunluk var, lütfen birkaç dakika sonra tekrar deneyiniz.\nDebug: " + collectedText;
                        if (!string.IsNullOrEmpty(collectedText))
                            return collectedText.Trim() + "\n\n⚠️ " + errMsg;
                        return "⚠️ " + errMsg;
                    }

                    // The parse is disposed at the end of the block, so every JsonElement taken
                    // from it is used or copied before leaving.
                    using (JsonDocument doc = JsonDocument.Parse(responseBody))
                    {
                        var root = doc.RootElement;
                        // A success response without candidates ends the call, returning collected
                        // text if there is any.
                        if (!root.TryGetProperty("candidates", out var candidates) || candidates.GetArrayLength() == 0)
                        {
                            if (!string.IsNullOrEmpty(collectedText)) return collectedText.Trim();
                            return "API'den geçerli bir yanıt alınamadı.";
                        }

                        // GetProperty throws KeyNotFoundException when a candidate has no content;
                        // that lands in the general catch below and is shown as a "Hata" message.
                        var content = candidates[0].GetProperty("content");
                        var parts = content.GetProperty("parts");

                        // All text parts are joined with newlines; if several parts carry a
                        // functionCall, only the last one is acted on in this round.
                        JsonElement? functionCallElement = null;
                        string textOutput = "";

                        foreach (var part in parts.EnumerateArray())
                        {
                            if (part.TryGetProperty("text", out var textElement))
                            {
                                textOutput += textElement.GetString() + "\n";
                            }
                            if (part.TryGetProperty("functionCall", out var fc))
                            {
                                functionCallElement = fc;
                            }
                        }

                        // A tool call takes priority over text in the same response: the text only
                        // goes into collectedText, and the loop continues to get the model's
                        // answer to the tool result.
                        if (functionCallElement != null)
                        {
                            var fc = functionCallElement.Value;
                            string fnName = fc.GetProperty("name").GetString();
                            var args = fc.GetProperty("args");

                            // The model's parts are round-tripped through their raw JSON so the
                            // exact functionCall is resent; the API expects the call turn to come
                            // before its functionResponse.
                            ChatHistory.Add(new
                            {
                                role = "model",
                                parts = JsonSerializer.Deserialize<object[]>(parts.GetRawText())
                            });

                            // Runs the tool on this thread's context; ExecuteFunctionAsync returns
                            // a text in every branch, and an exception here (for example a missing
                            // argument) goes to the general catch.
                            string funcResult = await ExecuteFunctionAsync(fnName, args);

                            // The tool result goes back as a user-role functionResponse carrying
                            // the same function name, with the text wrapped in a result field.
                            ChatHistory.Add(new
                            {
                                role = "user",
                                parts = new[]
                                {
                                    new
                                    {
                                        functionResponse = new
                                        {
                                            name = fnName,
                                            response = new { result = funcResult }
                                        }
                                    }
                                }
                            });

                            // Text such as "Let me check" sent with the call is kept so it appears
                            // before the final answer.
                            if (!string.IsNullOrWhiteSpace(textOutput))
                            {
                                collectedText += textOutput;
                            }
                            // requestLevel stays the same, so the follow-up uses the same request
                            // shape that just worked.
                            continue;
                        }
                        else
                        {
                            // Native functionCall yoksa metin parser ile [KOMUT:...] bloklarını tara
                            if (!string.IsNullOrWhiteSpace(textOutput))
                            {
                                // Reasoning blocks are removed before command parsing, so a
                                // [KOMUT:...] inside a think block is dropped with it.
                                textOutput = CleanAiOutput(textOutput);
                                // Returns the text with command blocks removed; for a
                                // SorguCalistir command it instead returns the text so far plus
                                // the query result.
                                string cmdResult = await ProcessTextCommands(textOutput);

                                // History stores the cleaned text with its [KOMUT] blocks still in
                                // place, not cmdResult, so the model sees the commands it issued.
                                ChatHistory.Add(new
                                {
                                    role = "model",
                                    parts = new[] { new { text = textOutput.Trim() } }
                                });

                                // The collected text from earlier tool rounds comes first,
                                // followed by this final answer.
                                return (collectedText + cmdResult).Trim();
                            }

                            // Reached when the response has neither text nor a tool call.
                            if (!string.IsNullOrEmpty(collectedText)) return collectedText.Trim();
                            return "Yanıt alınamadı.";
                        }
                    }
                }
                catch (TaskCanceledException)
                {
                    // Raised when the HttpClient's 30-second timeout expires; the user turn added
                    // above stays in history.
                    return "⚠️ İstek zaman aşımına uğradı. Lütfen tekrar deneyin.";
                }
                catch (Exception ex)
                {
                    // Covers JSON shape errors, network failures and exceptions thrown by tool
                    // execution, reporting only the exception message.
                    return "⚠️ Hata: " + ex.Message;
                }
            }

            // Reached only after nine rounds without a final answer, typically a chain of tool
            // calls or repeated fallbacks.
            if (!string.IsNullOrEmpty(collectedText)) return collectedText.Trim();
            return "İşlem tamamlandı.";
        }

        // ==========================================================
        // CLEAN AI OUTPUT (Removes internal THINK tags and prompts)
        // ==========================================================
        private string CleanAiOutput(string text)
        {
            // Removes model reasoning from a reply: first <think> blocks, then a leading THINK
            // preamble.
            if (string.IsNullOrEmpty(text)) return text;

            // 1. Kapalı veya açık <think> blokları
            int thinkStart = text.IndexOf("<think>", StringComparison.OrdinalIgnoreCase);
            // Each pass removes one block and searches again from the start. Example:
            // "a<think>x</think>b" gives start 1 and end 9; removing (9 + 8) - 1 = 16 characters,
            // where 8 is the length of "</think>", leaves "ab".
            while (thinkStart >= 0)
            {
                int thinkEnd = text.IndexOf("</think>", thinkStart, StringComparison.OrdinalIgnoreCase);
                if (thinkEnd > thinkStart)
                {
                    text = text.Remove(thinkStart, (thinkEnd + 8) - thinkStart);
                }
                else
                {
                    // An unclosed <think> discards everything from the tag to the end, which also
                    // ends the loop.
                    text = text.Substring(0, thinkStart);
                }
                thinkStart = text.IndexOf("<think>", StringComparison.OrdinalIgnoreCase);
            }

            // 2. Satır başındaki "THINK" kelimelerini temizle
            if (text.TrimStart().StartsWith("THINK", StringComparison.OrdinalIgnoreCase))
            {
                // "The results are:" gibi metinden sonraki satırı bul
                int resultsIdx = text.IndexOf("The results are:", StringComparison.OrdinalIgnoreCase);
                // 16 is the length of "The results are:"; the text after that marker is kept and
                // everything before it is discarded.
                if (resultsIdx > 0)
                {
                    text = text.Substring(resultsIdx + 16).TrimStart();
                }
                else
                {
                    // Alternatif olarak '-' karakteriyle başlayan satırları bul
                    string[] lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    // Lines are kept from the first one that starts with "-" or "Sonuç" or
                    // contains "bulundu" or "açtı"; lines before it are dropped.
                    bool foundContent = false;
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    foreach (string line in lines)
                    {
                        if (!foundContent)
                        {
                            if (line.StartsWith("-") || line.StartsWith("Sonuç") || line.Contains("bulundu") || line.Contains("açtı"))
                            {
                                foundContent = true;
                            }
                        }
                        // İçerik başladıktan sonraki tüm satırları al
                        if (foundContent)
                        {
                            sb.AppendLine(line);
                        }
                    }
                    // When no line qualifies, the text is left unchanged rather than emptied.
                    if (sb.Length > 0) text = sb.ToString();
                }
            }

            // Hala başta kalan THINK yazısını temizle
            if (text.TrimStart().StartsWith("THINK", StringComparison.OrdinalIgnoreCase))
            {
                // The check above ignores case, but Replace matches only uppercase "THINK" and
                // removes it everywhere in the text, not just at the start.
                text = text.Replace("THINK", "").TrimStart();
            }

            return text.Trim();
        }


        // ==========================================================
        // TEXT COMMANDS PROCESSOR ([KOMUT:...])
        // ==========================================================

        private async Task<string> ProcessTextCommands(string responseText)
        {
            // Runs each [KOMUT:type:arg] block from left to right and returns the text without the
            // blocks; UI actions run on the main form's thread through Invoke.
            string cleanText = responseText;

            try
            {
                while (true)
                {
                    // The search always restarts at index 0; this works because each handled block
                    // is removed at the end of the pass.
                    int cmdStart = cleanText.IndexOf("[KOMUT:");
                    if (cmdStart < 0) break;

                    int cmdEnd = cleanText.IndexOf("]", cmdStart);
                    // The block ends at the first "]" after its start, so an argument cannot
                    // contain "]"; a "[KOMUT:" without a closing bracket stops processing and
                    // leaves it in the text.
                    if (cmdEnd <= cmdStart) break;

                    // 7 is the length of "[KOMUT:". Example: "[KOMUT:EkranAc:Kasa]" gives
                    // "EkranAc:Kasa", and the split with a limit of 2 gives ["EkranAc","Kasa"],
                    // leaving any further colons inside the argument.
                    string commandStr = cleanText.Substring(cmdStart + 7, cmdEnd - (cmdStart + 7));
                    string[] parts = commandStr.Split(new[] { ':' }, 2);

                    if (parts.Length == 2)
                    {
                        string cmdType = parts[0];
                        string commandArg = parts[1];

                        // EkranAc goes to AnaForm.AsistanModulAc, not to ExecuteEkranAcDirect; its
                        // return text is ignored, and nothing happens when the main form instance
                        // is null.
                        if (cmdType == "EkranAc")
                        {
                            if (AnaForm.Instance != null)
                            {
                                AnaForm.Instance.Invoke(new Action(() =>
                                {
                                    AnaForm.Instance.AsistanModulAc(commandArg);
                                }));
                            }
                        }
                        else if (cmdType == "SorguCalistir")
                        {
                            // Basit JSON object taklidi ile çağrı (Servis içinde JsonElement bekleniyor)
                            string jsonRaw = "{\"sqlKodu\": \"" + commandArg.Replace("\"", "\\\"") + "\"}";
                            // Only double quotes are escaped before wrapping the SQL in JSON; if
                            // Parse fails, the empty catch below returns the text as processed up
                            // to this block.
                            using (var doc = System.Text.Json.JsonDocument.Parse(jsonRaw))
                            {
                                string result = await ExecuteSqlAsync(doc.RootElement);
                                cleanText = cleanText.Remove(cmdStart, cmdEnd - cmdStart + 1).Trim();
                                // Returns right after the first query, so any command blocks after
                                // it in the text stay in the text and are not run.
                                return cleanText + "\n\nSorgu Sonucu:\n" + result;
                            }
                        }
                        else if (cmdType == "CariHareketleriniAc" || cmdType == "CariIslem")
                        {
                            // Example: "CariIslem:Demir:tahsilat" gives name "Demir" and type
                            // "tahsilat"; CariHareketleriniAc, or CariIslem without a type,
                            // defaults to "ekstre".
                            string cariName = commandArg;
                            string islemTuru = "ekstre";
                            if (cmdType == "CariIslem")
                            {
                                string[] innerParts = commandArg.Split(new[] { ':' }, 2);
                                cariName = innerParts[0];
                                islemTuru = innerParts.Length > 1 ? innerParts[1] : "ekstre";
                            }

                            // The name and type are joined into a phrase and passed to the same
                            // search engine used for typed messages; its reply text is discarded.
                            await TryProcessSearchOrEntityActionAsync(cariName + " " + islemTuru);
                        }
                    }

                    // Blocks without a colon or with an unknown type are also removed here, so
                    // they never appear to the user.
                    cleanText = cleanText.Remove(cmdStart, cmdEnd - cmdStart + 1).Trim();
                }
            }
            catch { }

            // Any exception in the loop leaves cleanText as far as it got, possibly with command
            // blocks still inside.
            return cleanText;
        }

        // ==========================================================
        // API HATA PARSE EDİCİ (Profesyonel kullanıcı dostu mesajlar)
        // ==========================================================
        private string ParseApiError(string responseBody, System.Net.HttpStatusCode statusCode)
        {
            // Matches in a fixed order: quota signals (status 429 or body keywords) first, then
            // invalid-key texts, then a generic message; a body containing both kinds is reported
            // as a quota problem.
            if (statusCode == (System.Net.HttpStatusCode)429 ||
                responseBody.Contains("quota") || responseBody.Contains("429") || responseBody.Contains("RESOURCE_EXHAUSTED"))
            {
                return "API kullanım kotanız geçici olarak yoğun. Lütfen birkaç saniye sonra tekrar deneyiniz.";
            }
            if (responseBody.Contains("API_KEY_INVALID") || responseBody.Contains("API key not valid"))
            {
                return "API anahtarınız geçersiz. Lütfen AI Ayarlarından geçerli bir Gemini API anahtarı giriniz.";
            }
            return "İşlem şu an gerçekleştirilemedi. Lütfen tekrar deneyiniz.";
        }

        // ==========================================================
        // AI / AGENT FUNCTION EXECUTORS
        // ==========================================================

        private async Task<string> ExecuteFunctionAsync(string functionName, JsonElement args)
        {
            // Dispatches by the exact, case-sensitive function name from the model; the returned
            // text is what goes back to the model as the functionResponse.
            switch (functionName)
            {
                case "SorguCalistir":
                    return await ExecuteSqlAsync(args);
                case "EkranAc":
                    return ExecuteEkranAc(args);
                case "HareketFormuHazirla":
                    return ExecuteHareketFormu(args);
                case "CariHareketleriniAc":
                    return ExecuteCariHareketleriniAc(args);
                default:
                    return "Bilinmeyen fonksiyon: " + functionName;
            }
        }

        private async Task<string> ExecuteSqlAsync(JsonElement args)
        {
            // GetProperty throws when sqlKodu is missing; the exception is not caught here and
            // reaches the caller's catch.
            string sql = args.GetProperty("sqlKodu").GetString();

            // Any one of the Kasa, Cari or Stok permissions is enough to run a query.
            if (!KullaniciSession.YetkiVarMi("Kasa") && !KullaniciSession.YetkiVarMi("Cari") && !KullaniciSession.YetkiVarMi("Stok"))
                return "⛔ Veritabanı sorgusu çalıştırmak için yetkiniz bulunmamaktadır.";

            string sqlUpper = sql.Trim().ToUpper();
            // Any listed keyword found as a whole word rejects the query, even inside a string
            // literal or a column alias; word boundaries let names such as UPDATED_AT pass.
            if (System.Text.RegularExpressions.Regex.IsMatch(sqlUpper,
                    @"\b(INSERT|UPDATE|DELETE|DROP|ALTER|CREATE|EXEC|EXECUTE|TRUNCATE|COMMIT|ROLLBACK|MERGE|GRANT|REVOKE|DENY)\b",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                return "GÜVENLİK HATASI: Sadece SELECT sorgusu çalıştırılabilir!";
            }

            // The blocking ADO.NET calls run on a pool thread so the awaiting UI thread is not
            // held up.
            return await Task.Run(() =>
            {
                try
                {
                    using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                    {
                        conn.Open();
                        // The reader runs inside a transaction that is rolled back in the finally
                        // block below, whatever the outcome.
                        using (SqlTransaction tx = conn.BeginTransaction())
                        using (SqlCommand cmd = new SqlCommand(sql, conn, tx))
                        {
                            // Queries running longer than 15 seconds raise a SqlException, which
                            // comes back as an "SQL Hatası" text.
                            cmd.CommandTimeout = 15;
                            try
                            {
                                using (SqlDataReader reader = cmd.ExecuteReader())
                                {
                                    StringBuilder sb = new StringBuilder();
                                    int rowCount = 0;
                                    // Every column is written as "name: value | ", one line per
                                    // row, up to 50 rows; only the first result set is read.
                                    while (reader.Read() && rowCount < 50)
                                    {
                                        rowCount++;
                                        for (int i = 0; i < reader.FieldCount; i++)
                                        {
                                            sb.Append($"{reader.GetName(i)}: {reader.GetValue(i)} | ");
                                        }
                                        sb.AppendLine();
                                    }
                                    if (rowCount == 0) return "Sorgu sonucu: Kayıt bulunamadı.";
                                    // The note is added whenever exactly 50 rows were formatted,
                                    // including when the query returned exactly 50 rows.
                                    if (rowCount >= 50) sb.AppendLine("(İlk 50 kayıt gösterildi)");
                                    return sb.ToString();
                                }
                            }
                            finally
                            {
                                // Sorgu yalnızca okuma amaçlıdır; yapılan her değişiklik geri alınır
                                try { tx.Rollback(); } catch (InvalidOperationException) { }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Connection, syntax and timeout errors all return as text, so the model can
                    // see them and rephrase its query.
                    return "SQL Hatası: " + ex.Message;
                }
            });
        }

        /// <summary>
        /// Takes ekranAdi from the tool arguments; a missing property throws to the caller.
        /// </summary>
        private string ExecuteEkranAc(JsonElement args)
        {
            string moduleName = args.GetProperty("ekranAdi").GetString();
            return ExecuteEkranAcDirect(moduleName);
        }

        // Public static — hem metin komutları hem function calling hem ses senaryoları kullanır
        public static string ExecuteEkranAcDirect(string moduleKey)
        {
            // Shared by tool calls and other callers; it finds the main form itself, opens the
            // matching screen on the UI thread and reports the result as text.
            try
            {
                // Uses the first open AnaForm found in Application.OpenForms rather than
                // AnaForm.Instance.
                AnaForm anaForm = null;
                foreach (Form f in Application.OpenForms)
                {
                    if (f is AnaForm af) { anaForm = af; break; }
                }
                if (anaForm == null) return "⚠️ Ana form bulunamadı. Program ana ekranı açık değil.";

                string openedName = "";
                string errorDetail = "";
                // Null becomes "", which matches none of the branches and opens customer
                // management. The lowercase conversion uses the current culture.
                string key = (moduleKey ?? "").ToLower().Trim();

                // Invoke waits for the delegate, so openedName and errorDetail are set before they
                // are read below; for the update screen, ShowDialog keeps this call waiting until
                // that dialog closes.
                anaForm.Invoke(new Action(() =>
                {
                    try
                    {
                        // Branches are tested in order and the first substring hit wins, so
                        // specific keys must come before generic ones. Example: "stokbirlestir"
                        // hits the first branch, while "stoklar" passes every earlier test and
                        // reaches the "stok" branch near the end; "yenifis" is caught before the
                        // general "fis" branch.
                        if (key.Contains("stok_birlestir") || key.Contains("stok birleştir") || key.Contains("stok birlestir") || key.Contains("stokbirlestir"))
                        { anaForm.OpenFormInTab(new frmStokBirlestir()); openedName = "Stok Birleştirme"; }
                        else if (key.Contains("cari_birlestir") || key.Contains("cari birleştir") || key.Contains("cari birlestir") || key.Contains("caribirlestir"))
                        { anaForm.OpenFormInTab(new frmCariBirlestir()); openedName = "Cari Birleştirme"; }
                        else if (key.Contains("depo"))
                        { anaForm.OpenFormInTab(new frmDepoYonetimi()); openedName = "Çoklu Depo ve Envanter Yönetimi"; }
                        else if (key.Contains("hizli_satis") || key.Contains("hizlisatis") || key.Contains("pos") || key.Contains("perakende"))
                        { anaForm.OpenFormInTab(new frmHizliSatis()); openedName = "Hızlı Satış POS"; }
                        else if (key.Contains("yeni_fis") || key.Contains("yenifis") || key.Contains("satis") || key.Contains("satış") || key.Contains("fatura_kes"))
                        { anaForm.OpenFormInTab(new frmFisGiris("Satış", 0, 0)); openedName = "Yeni Satış Fişi / Fatura"; }
                        else if (key.Contains("fis") || key.Contains("faturalar") || key.Contains("belge"))
                        { anaForm.OpenFormInTab(new frmFislerListesi()); openedName = "Fişler ve Faturalar Listesi"; }
                        else if (key.Contains("kasa"))
                        { anaForm.OpenKasaYonetimi(); openedName = "Kasa Yönetimi"; }
                        else if (key.Contains("cek") || key.Contains("çek"))
                        { anaForm.OpenFormInTab(new frmCekYonetimi()); openedName = "Çek Yönetimi"; }
                        else if (key.Contains("senet"))
                        { anaForm.OpenFormInTab(new frmSenetYonetimi()); openedName = "Senet Yönetimi"; }
                        else if (key.Contains("z_rapor") || key.Contains("zrapor") || key.Contains("gun_sonu") || key.Contains("gün sonu"))
                        { anaForm.OpenFormInTab(new frmGunSonuZRaporu()); openedName = "Gün Sonu Z Raporu"; }
                        else if (key.Contains("barkod") || key.Contains("etiket"))
                        { if (!KullaniciSession.YetkiVarMi("ofis.stokFiyat")) errorDetail = "Barkod & Etiket Basımına erişim yetkiniz bulunmamaktadır."; else { anaForm.OpenFormInTab(new frmBarkodEtiketBasimi()); openedName = "Barkod & Etiket Basımı"; } }
                        else if (key.Contains("rapor") || key.Contains("veri_ambari") || key.Contains("analiz"))
                        { anaForm.OpenRaporlar(); openedName = "Veri Ambarı & Gelişmiş Raporlar"; }
                        else if (key.Contains("dashboard") || key.Contains("gosterge") || key.Contains("gösterge") || key.Contains("ana_sayfa") || key.Contains("özet"))
                        { anaForm.OpenFormInTab(new frmDashboard()); openedName = "Finansal Gösterge Paneli"; }
                        else if (key.Contains("yedek"))
                        { anaForm.OpenFormInTab(new frmYedekle()); openedName = "Veritabanı Yedekleme Merkezi"; }
                        else if (key.Contains("log"))
                        { anaForm.OpenFormInTab(new frmLoglar()); openedName = "Sistem İşlem Logları"; }
                        else if (key.Contains("sql"))
                        { anaForm.OpenFormInTab(new frmSqlScriptCalistir()); openedName = "SQL Script Konsolu"; }
                        else if (key.Contains("parametre"))
                        { anaForm.OpenFormInTab(new frmParametreAyarlari()); openedName = "Sistem & Saha Parametre Ayarları"; }
                        else if (key.Contains("ayar") || key.Contains("kullanici") || key.Contains("yetki"))
                        { anaForm.OpenFormInTab(new frmAyarlar()); openedName = "Sistem ve Kullanıcı Ayarları"; }
                        else if (key.Contains("firma") || key.Contains("sirket"))
                        { anaForm.OpenFormInTab(new frmFirmaBilgileri(false)); openedName = "Firma ve Şirket Bilgileri"; }
                        else if (key.Contains("mobil"))
                        { anaForm.OpenFormInTab(new frmMobilAyarlar()); openedName = "Mobil Saha & Tünel Ayarları"; }
                        else if (key.Contains("teklif"))
                        { anaForm.OpenFormInTab(new frmHariciTeklifler()); openedName = "Harici Teklif Fişleri"; }
                        else if (key.Contains("bekleyen") || key.Contains("onay"))
                        { anaForm.OpenFormInTab(new frmTopluOnay()); openedName = "Bekleyen İşlemler & Toplu Onay"; }
                        else if (key.Contains("teslim"))
                        { anaForm.OpenFormInTab(new frmTeslimEdilenler()); openedName = "Teslim Edilenler Listesi"; }
                        else if (key.Contains("yukleme") || key.Contains("yükleme"))
                        { anaForm.OpenFormInTab(new frmYuklemeNoktasi()); openedName = "Yükleme Noktası & Sevkiyat"; }
                        else if (key.Contains("e_islem") || key.Contains("efatura") || key.Contains("earşiv"))
                        { anaForm.OpenFormInTab(new frmEIslemler()); openedName = "e-Belge ve e-Dönüşüm İşlemleri"; }
                        else if (key.Contains("lisans") || key.Contains("paket"))
                        { anaForm.OpenFormInTab(new frmLisansVePaketler()); openedName = "Lisans ve Paket Yönetimi"; }
                        else if (key.Contains("guncelle") || key.Contains("güncelle") || key.Contains("surum"))
                        { new frmGuncelleme().ShowDialog(anaForm); openedName = "Sürüm Güncelleme Merkezi"; }
                        else if (key.Contains("stok") || key.Contains("urun") || key.Contains("ürün"))
                        { anaForm.OpenFormInTab(new frmStokYonetimi()); openedName = "Stok Kartları ve Envanter Yönetimi"; }
                        else
                        { anaForm.OpenCariYonetimi(); openedName = "Cari Hesap Yönetimi"; }
                    }
                    catch (Exception ex) { errorDetail = ex.Message; }
                }));

                // errorDetail is set either by an exception inside the UI delegate or by the
                // barcode screen's permission check.
                if (!string.IsNullOrEmpty(errorDetail)) return "⚠️ Ekran açılırken hata: " + errorDetail;
                // When the switch found a screen, the text reports the friendly name it set.
                return "✅ " + openedName + " ekranı başarıyla açıldı.";
            }
            catch (Exception ex) { return "⚠️ Ekran açma hatası: " + ex.Message; }
        }


        // ==========================================================
        // 0. YEREL YAPAY ZEKA / OTOMASYON EYLEM MOTORU
        // ==========================================================
        public static async Task<string> TryProcessLocalActionAsync(string msg)
        {
            // Null tells SendMessageAsync there is no local answer, so the message goes on to the
            // API.
            if (string.IsNullOrWhiteSpace(msg)) return null;

            string raw = msg.Trim();
            // The tr-TR culture maps "I" to "ı" and "İ" to "i", which the Turkish keyword literals
            // below depend on.
            string lower = raw.ToLower(new System.Globalization.CultureInfo("tr-TR"));

            // 1. ÖNCELİK: Cari Arama ve Hareket Motoru
            string searchResult = await TryProcessSearchOrEntityActionAsync(raw);
            if (!string.IsNullOrEmpty(searchResult)) return searchResult;

            // ==============================================================
            // 2. SQL'E DAYALI FİNANSAL & OPERASYONEL KONTROLLER
            // ==============================================================
            if (lower.Contains("kasada ne kadar") || lower.Contains("kasa bakiye") || lower.Contains("kasa durumu") ||
                lower.Contains("nakit durum") || lower == "kasa" || lower == "kasayı aç")
            {
                if (lower == "kasa" || lower == "kasayı aç")
                {
                    string openRes = null;
                    if (AnaForm.Instance != null)
                    {
                        AnaForm.Instance.Invoke(new Action(() => openRes = AnaForm.Instance.AsistanModulAc("kasa")));
                    }
                    // If the main form instance is null or the module call returns null, a fixed
                    // success text is returned anyway.
                    return openRes ?? "✅ Kasa Yönetimi ekranı açıldı.";
                }

                // The balance query needs the Kasa permission, while opening the screen above
                // needs none here.
                if (!KullaniciSession.YetkiVarMi("Kasa"))
                    return "⛔ Kasa mevcudunu ve finansal bakiyeleri görüntülemek için yetkiniz bulunmamaktadır.";

                // Net balance is inflows minus outflows over the whole table. Example: 1,500 in
                // and 400 out gives a net of 1,100.00 TL; N2 formatting follows the current
                // culture's separators.
                return await Task.Run(() =>
                {
                    try
                    {
                        // Tablo KasaHareketleri olup kolon isimleri: IslemTipi ("Nakit Giriş", "Nakit Çıkış"), Tutar
                        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            conn.Open();
                            // Only the listed IslemTipi values count; movements of any other type
                            // are in neither sum.
                            using (SqlCommand cmd = new SqlCommand(@"
                                SELECT 
                                    ISNULL(SUM(CASE WHEN IslemTipi IN ('Nakit Giriş', 'Tahsilat', 'Peşin Satış') THEN Tutar ELSE 0 END), 0) AS ToplamGiris,
                                    ISNULL(SUM(CASE WHEN IslemTipi IN ('Nakit Çıkış', 'Ödeme', 'Masraf') THEN Tutar ELSE 0 END), 0) AS ToplamCikis
                                FROM KasaHareketleri", conn))
                            {
                                using (SqlDataReader r = cmd.ExecuteReader())
                                {
                                    if (r.Read())
                                    {
                                        decimal giris = r.GetDecimal(0);
                                        decimal cikis = r.GetDecimal(1);
                                        decimal net = giris - cikis;
                                        return $"💵 **Güncel Kasa Durumu:**\n\n• Toplam Nakit Girişi: {giris:N2} TL\n• Toplam Nakit Çıkışı: {cikis:N2} TL\n• **Net Kasa Mevcudu: {net:N2} TL**";
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                    // Reached both when the query throws and when the reader returns no row.
                    return "Kasa bakiyesi veritabanından okunamadı.";
                });
            }

            // Counts today's "Tahsilat" and "Nakit Giriş" movements, comparing only the date part
            // against the database server's clock.
            if (lower.Contains("bugün ne kadar tahsilat") || lower.Contains("bugünkü tahsilat") ||
                lower.Contains("bugun tahsilat") || lower.Contains("tahsilat toplamı"))
            {
                // Either the Kasa or the Raporlar permission allows this report.
                if (!KullaniciSession.YetkiVarMi("Kasa") && !KullaniciSession.YetkiVarMi("Raporlar"))
                    return "⛔ Tahsilat raporlarını görüntülemek için yetkiniz bulunmamaktadır.";

                return await Task.Run(() =>
                {
                    try
                    {
                        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            conn.Open();
                            using (SqlCommand cmd = new SqlCommand(@"
                                SELECT ISNULL(SUM(Tutar), 0) AS Toplam, COUNT(*) AS Adet
                                FROM KasaHareketleri
                                WHERE CAST(Tarih AS DATE) = CAST(GETDATE() AS DATE) AND IslemTipi IN ('Tahsilat', 'Nakit Giriş')", conn))
                            {
                                using (SqlDataReader r = cmd.ExecuteReader())
                                {
                                    if (r.Read())
                                    {
                                        decimal toplam = r.GetDecimal(0);
                                        // COUNT(*) comes back as int, so GetInt32 matches its
                                        // type; the sum comes back as decimal from ISNULL.
                                        int adet = r.GetInt32(1);
                                        return $"💵 **Bugünkü Tahsilat Durumu:**\n\n• **Toplam Tahsil Edilen:** {toplam:N2} TL\n• **İşlem Adedi:** {adet} adet tahsilat";
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                    return "Tahsilat verisi hesaplanamadı.";
                });
            }

            // Sums Borc for today's rows whose IslemTuru contains "Satış" or whose Borc is
            // positive, so any debit movement counts as a sale.
            if (lower.Contains("bugün ne kadar satış") || lower.Contains("bugünkü satış") ||
                lower.Contains("bugünkü ciro") || lower.Contains("bugun satis") || lower.Contains("günlük ciro"))
            {
                if (!KullaniciSession.YetkiVarMi("Raporlar"))
                    return "⛔ Satış ve ciro raporlarını görüntülemek için yetkiniz bulunmamaktadır.";

                return await Task.Run(() =>
                {
                    try
                    {
                        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            conn.Open();
                            using (SqlCommand cmd = new SqlCommand(@"
                                SELECT ISNULL(SUM(Borc), 0) AS ToplamSatis, COUNT(*) AS Adet
                                FROM Hareketler
                                WHERE CAST(Tarih AS DATE) = CAST(GETDATE() AS DATE) AND (IslemTuru LIKE '%Satış%' OR Borc > 0)", conn))
                            {
                                using (SqlDataReader r = cmd.ExecuteReader())
                                {
                                    if (r.Read())
                                    {
                                        decimal toplam = r.GetDecimal(0);
                                        int adet = r.GetInt32(1);
                                        return $"📊 **Bugünkü Satış ve Ciro:**\n\n• **Toplam Satış Tutarı:** {toplam:N2} TL\n• **İşlem Adedi:** {adet} hareket";
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                    return "Satış verisi hesaplanamadı.";
                });
            }

            // Vitrindeki kolon ismi KritikMi ve MevcutStok olup AktifMi kolonu var
            if (lower.Contains("kritik stok") || lower.Contains("azalan stok") || lower.Contains("biten ürün") || lower.Contains("stok azaldı"))
            {
                // Requires the Stok permission before any query runs.
                if (!KullaniciSession.YetkiVarMi("Stok"))
                    return "⛔ Stok seviyelerini görüntülemek için yetkiniz bulunmamaktadır.";

                return await Task.Run(() =>
                {
                    try
                    {
                        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            conn.Open();
                            // Lists up to eight active items that are flagged critical or are at
                            // or below their KritikStok level, using 10 when KritikStok is null,
                            // lowest stock first.
                            using (SqlCommand cmd = new SqlCommand(@"
                                SELECT TOP 8 StokKodu, StokAdi, MevcutStok, ISNULL(Birim, 'ADET') AS Birim
                                FROM vw_StokListesi 
                                WHERE (KritikMi = 1 OR MevcutStok <= ISNULL(KritikStok, 10)) AND AktifMi = 1
                                ORDER BY MevcutStok ASC", conn))
                            {
                                using (SqlDataReader r = cmd.ExecuteReader())
                                {
                                    StringBuilder sb = new StringBuilder();
                                    sb.AppendLine("⚠️ **Kritik Seviyedeki Stoklar:**\n");
                                    int adet = 0;
                                    while (r.Read())
                                    {
                                        adet++;
                                        sb.AppendLine($"• **{r["StokAdi"]}** ({r["StokKodu"]}) : `{Convert.ToDecimal(r["MevcutStok"]):N2} {r["Birim"]}`");
                                    }
                                    // An empty result gives a positive confirmation instead of
                                    // just the header.
                                    if (adet == 0) return "✅ Harika! Kritik seviyenin altına inen herhangi bir stok bulunmuyor.";
                                    return sb.ToString();
                                }
                            }
                        }
                    }
                    catch { }
                    return "Stok verisi okunamadı.";
                });
            }

            // Vitrindeki kolon isimleri: [Müşteri Adı] ve [Güncel Bakiye]
            if (lower.Contains("en çok borç") || lower.Contains("en borçlu") || lower.Contains("en yüksek bakiye") ||
                lower.Contains("alacak listesi") || lower.Contains("en yüksek alacak"))
            {
                // Requires the Cari permission.
                if (!KullaniciSession.YetkiVarMi("Cari"))
                    return "⛔ Cari hesap bakiyelerini görüntülemek için yetkiniz bulunmamaktadır.";

                return await Task.Run(() =>
                {
                    try
                    {
                        using (SqlConnection conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                        {
                            conn.Open();
                            // Top five active accounts with a positive current balance, highest
                            // first.
                            using (SqlCommand cmd = new SqlCommand(@"
                                SELECT TOP 5 [Müşteri Adı], [Güncel Bakiye], Telefon 
                                FROM vw_CariListesi 
                                WHERE [Güncel Bakiye] > 0 AND AktifMi = 1
                                ORDER BY [Güncel Bakiye] DESC", conn))
                            {
                                using (SqlDataReader r = cmd.ExecuteReader())
                                {
                                    StringBuilder sb = new StringBuilder();
                                    sb.AppendLine("📊 **En Yüksek Bakiyeli 5 Cari:**\n");
                                    while (r.Read())
                                    {
                                        sb.AppendLine($"• **{r["Müşteri Adı"]}**: `{Convert.ToDecimal(r["Güncel Bakiye"]):N2} TL` (Tel: {r["Telefon"]})");
                                    }
                                    // With no rows, only the header line is returned, which still
                                    // counts as a local answer and stops the API call.
                                    return sb.ToString();
                                }
                            }
                        }
                    }
                    catch { }
                    return "Cari bakiyeleri okunamadı.";
                });
            }

            // ==============================================================
            // 3. SUPERSET AKILLI EKRAN AÇMA MOTORU (Asistan.cs üzerinden)
            // ==============================================================
            string modulSonucu = null;
            // As a last step the raw, not lowercased text goes to AsistanModulAc; any non-empty
            // result ends local handling, and null sends the message to the API.
            if (AnaForm.Instance != null)
            {
                AnaForm.Instance.Invoke(new Action(() => modulSonucu = AnaForm.Instance.AsistanModulAc(raw)));
            }

            if (!string.IsNullOrEmpty(modulSonucu)) return modulSonucu;

            return null;
        }

        // ==========================================================
        // KELİME GÖVDESİ ÇALICI (TÜRKÇE EK TEMİZLEME)
        // ==========================================================
        private static string CleanTurkishStem(string word)
        {
            // Strips one Turkish case ending so a word can be searched by its stem. Words of three
            // characters or fewer are returned unchanged, and untrimmed.
            if (string.IsNullOrWhiteSpace(word) || word.Length <= 3) return word;
            string w = word.Trim();

            // Longer endings come first so that "den" is removed before a single "e" or "n" could
            // match. Example: "kalemin" does not end in "nin", skips to "in", and gives "kalem".
            string[] suffixes = new[] 
            { 
                "nın", "nin", "nun", "nün", "dan", "den", "tan", "ten", 
                "yı", "yi", "yu", "yü", "ya", "ye", 
                "ın", "in", "un", "ün", "ı", "i", "u", "ü", "a", "e"
            };

            foreach (var suffix in suffixes)
            {
                // A stem shorter than three characters is not allowed: "kasaya" gives "kasa"
                // through "ya", but a five-letter word ending in "nın" would keep only two
                // characters and is tried against the next ending instead.
                if (w.EndsWith(suffix, StringComparison.OrdinalIgnoreCase) && w.Length - suffix.Length >= 3)
                {
                    return w.Substring(0, w.Length - suffix.Length);
                }
            }

            return w;
        }

        // ==========================================================
        // AKILLI CARİ VE STOK ARAMA & EYLEM MOTORU
        // ==========================================================
        public class CariAdayi
        {
            /// <summary>
            /// One customer row from vw_CariListesi; CariID is what identifies the account to
            /// AnaForm when it is selected.
            /// </summary>
            public int CariID { get; set; }
            public string CariKodu { get; set; }
            public string MusteriAdi { get; set; }
            public decimal Bakiye { get; set; }
            public string Telefon { get; set; }
        }

        /// <summary>
        /// One stock row from vw_StokListesi with quantity, unit and sale price for the selection
        /// text; StokID is passed to AnaForm when it is picked.
        /// </summary>
        public class StokAdayi
        {
            public int StokID { get; set; }
            public string StokKodu { get; set; }
            public string StokAdi { get; set; }
            public decimal MevcutStok { get; set; }
            public string Birim { get; set; }
            public decimal SatisFiyati { get; set; }
        }

        /// <summary>
        /// Static candidate lists shared across all instances: more than one entry means the
        /// previous reply asked the user to pick. They are cleared on every final choice and
        /// replaced with a new list object when a search returns several matches.
        /// </summary>
        private static System.Collections.Generic.List<CariAdayi> _sonCariAdaylari = new System.Collections.Generic.List<CariAdayi>();
        private static System.Collections.Generic.List<StokAdayi> _sonStokAdaylari = new System.Collections.Generic.List<StokAdayi>();
        /// <summary>
        /// The action type (hareket, tahsilat, ekstre or null) detected in the message that
        /// produced the current customer list, applied once the user picks.
        /// </summary>
        private static string _sonIslemTuru = null;

        /// <summary>
        /// Handles, in order: greetings (passed on), cancelling a pending pick, choosing from a
        /// pending list, then a fresh customer search and a stock search. It returns reply text, or
        /// null when the message should go on to the next handler.
        /// </summary>
        private static async Task<string> TryProcessSearchOrEntityActionAsync(string msg)
        {
            if (string.IsNullOrWhiteSpace(msg)) return null;

            string raw = msg.Trim();
            string lower = raw.ToLower(new System.Globalization.CultureInfo("tr-TR"));

            // 0. CHAT SELAMLAŞMA & KOMUT KAPISI
            if (lower == "merhaba" || lower == "selam" || lower == "selamlar" || lower == "günaydın" || lower == "iyi günler" || lower == "iyi akşamlar")
            {
                // Null lets the keyword checks and the API produce a conversational reply.
                return null; // Dashboard ve asistan operasyonlarına devretmek için null döner
            }

            // İptal/Vazgeç Komutları
            if (lower == "iptal" || lower == "vazgeç" || lower == "vazgec" || lower == "kapat")
            {
                // Cancel words only act while candidates are pending; otherwise "iptal" continues
                // and is searched as a name like any other word.
                if ((_sonCariAdaylari != null && _sonCariAdaylari.Count > 0) || (_sonStokAdaylari != null && _sonStokAdaylari.Count > 0))
                {
                    _sonCariAdaylari.Clear();
                    _sonStokAdaylari.Clear();
                    _sonIslemTuru = null;
                    return "İşlem iptal edildi. Başka bir talimatınız olursa lütfen belirtiniz.";
                }
            }

            // 1. SİRA NUMARASI / TAM İSİM SEÇME KONTROLÜ
            if ((_sonCariAdaylari != null && _sonCariAdaylari.Count > 1) || (_sonStokAdaylari != null && _sonStokAdaylari.Count > 1))
            {
                // Selection runs only when either list holds more than one candidate; a single
                // match is handled at search time and never stored.
                int seciliIdx = -1;
                // Surrounding punctuation and spaces are trimmed, so "2." and "2!" both become
                // "2".
                string sadeLower = lower.Trim(new[] { '.', ' ', ',', '!', ';' });

                // Ordinal words and numerals are tested from 1 upward and the first hit wins, so
                // "1 ve 2" picks index 0. Six choices are recognized because the searches return
                // at most six rows.
                if (sadeLower == "1" || sadeLower == "1." || sadeLower == "1ci" || sadeLower == "1inci" || sadeLower == "bir" || sadeLower == "birinci" || sadeLower == "ilk" || sadeLower == "ilki" ||
                    sadeLower.StartsWith("1.") || sadeLower.StartsWith("1 ") || sadeLower.Contains("birinci") || sadeLower.Contains("1. olan") || sadeLower.Contains("1. cari") || sadeLower.Contains("1. stok"))
                {
                    seciliIdx = 0;
                }
                else if (sadeLower == "2" || sadeLower == "2." || sadeLower == "2ci" || sadeLower == "2nci" || sadeLower == "iki" || sadeLower == "ikinci" ||
                         sadeLower.StartsWith("2.") || sadeLower.StartsWith("2 ") || sadeLower.Contains("ikinci") || sadeLower.Contains("2. olan") || sadeLower.Contains("2. cari") || sadeLower.Contains("2. stok"))
                {
                    seciliIdx = 1;
                }
                else if (sadeLower == "3" || sadeLower == "3." || sadeLower == "3cü" || sadeLower == "3üncü" || sadeLower == "üç" || sadeLower == "üçüncü" ||
                         sadeLower.StartsWith("3.") || sadeLower.StartsWith("3 ") || sadeLower.Contains("üçüncü") || sadeLower.Contains("3. olan") || sadeLower.Contains("3. cari") || sadeLower.Contains("3. stok"))
                {
                    seciliIdx = 2;
                }
                else if (sadeLower == "4" || sadeLower == "4." || sadeLower == "4cü" || sadeLower == "4üncü" || sadeLower == "dört" || sadeLower == "dördüncü" ||
                         sadeLower.StartsWith("4.") || sadeLower.StartsWith("4 ") || sadeLower.Contains("dördüncü") || sadeLower.Contains("4. olan"))
                {
                    seciliIdx = 3;
                }
                else if (sadeLower == "5" || sadeLower == "5." || sadeLower == "5ci" || sadeLower == "5inci" || sadeLower == "beş" || sadeLower == "beşinci" ||
                         sadeLower.StartsWith("5.") || sadeLower.StartsWith("5 ") || sadeLower.Contains("beşinci") || sadeLower.Contains("5. olan"))
                {
                    seciliIdx = 4;
                }
                else if (sadeLower == "6" || sadeLower == "6." || sadeLower == "altı" || sadeLower == "altıncı" ||
                         sadeLower.StartsWith("6.") || sadeLower.StartsWith("6 ") || sadeLower.Contains("altıncı") || sadeLower.Contains("6. olan"))
                {
                    seciliIdx = 5;
                }

                // İsimle Seçme Kontrolü
                if (seciliIdx < 0 && _sonCariAdaylari != null && _sonCariAdaylari.Count > 1)
                {
                    // Picks the first candidate that has any name word of three or more letters
                    // contained in the message. Example: with "Demir Ticaret" and "Kaya Ticaret",
                    // "kaya" selects the second, but "kaya ticaret" selects the first through
                    // "ticaret".
                    for (int idx = 0; idx < _sonCariAdaylari.Count; idx++)
                    {
                        string mName = _sonCariAdaylari[idx].MusteriAdi.ToLower(new System.Globalization.CultureInfo("tr-TR"));
                        string[] mWords = mName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var w in mWords)
                        {
                            if (w.Length >= 3 && lower.Contains(w.ToLower(new System.Globalization.CultureInfo("tr-TR"))))
                            {
                                seciliIdx = idx;
                                break;
                            }
                        }
                        if (seciliIdx >= 0) break;
                    }
                }

                if (seciliIdx < 0 && _sonStokAdaylari != null && _sonStokAdaylari.Count > 1)
                {
                    for (int idx = 0; idx < _sonStokAdaylari.Count; idx++)
                    {
                        string sName = _sonStokAdaylari[idx].StokAdi.ToLower(new System.Globalization.CultureInfo("tr-TR"));
                        string[] sWords = sName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var w in sWords)
                        {
                            if (w.Length >= 3 && lower.Contains(w.ToLower(new System.Globalization.CultureInfo("tr-TR"))))
                            {
                                seciliIdx = idx;
                                break;
                            }
                        }
                        if (seciliIdx >= 0) break;
                    }
                }

                // Customer candidates are checked before stock ones; only one of the two lists is
                // filled at a time, as the search branches below clear the other.
                if (seciliIdx >= 0)
                {
                    if (_sonCariAdaylari != null && _sonCariAdaylari.Count > 0)
                    {
                        // An ordinal past the end of the list, such as "5" with three candidates,
                        // keeps the list and asks again.
                        if (seciliIdx >= _sonCariAdaylari.Count)
                            return $"⚠️ Lütfen 1 ile {_sonCariAdaylari.Count} arasında bir sıra numarası veya listeden bir isim belirtiniz.";

                        CariAdayi secilen = _sonCariAdaylari[seciliIdx];
                        string secilenIslem = _sonIslemTuru;

                        // The pending state is cleared before the permission check, so a denied
                        // pick still uses up the list.
                        _sonCariAdaylari.Clear();
                        _sonStokAdaylari.Clear();
                        _sonIslemTuru = null;

                        if (!KullaniciSession.YetkiVarMi("Cari"))
                            return "⛔ Cari Hesap Yönetimine erişim yetkiniz bulunmamaktadır.";

                        // With no main form instance, nothing opens but the confirmation text is
                        // still returned.
                        if (AnaForm.Instance != null)
                        {
                            AnaForm.Instance.Invoke(new Action(() =>
                            {
                                AnaForm.Instance.AsistanCariAramaVeIslem(secilen.MusteriAdi, secilen.CariID, secilenIslem);
                            }));
                        }

                        // The message matches the action type saved with the list; a null type
                        // gives the plain account summary.
                        if (secilenIslem == "hareket") return $"✅ **{secilen.MusteriAdi}** hesabı seçildi ve Satış Hareketi Giriş penceresi açıldı. (Güncel Bakiye: {secilen.Bakiye:N2} TL)";
                        if (secilenIslem == "tahsilat") return $"✅ **{secilen.MusteriAdi}** hesabı seçildi ve Tahsilat/Ödeme penceresi açıldı. (Güncel Bakiye: {secilen.Bakiye:N2} TL)";
                        if (secilenIslem == "ekstre") return $"✅ **{secilen.MusteriAdi}** hesabının detaylı hareket ekstresi açıldı. (Güncel Bakiye: {secilen.Bakiye:N2} TL)";

                        return $"✅ **{secilen.MusteriAdi}** ({secilen.CariKodu}) seçildi.\n• Güncel Bakiye: {secilen.Bakiye:N2} TL\n• Telefon: {(string.IsNullOrEmpty(secilen.Telefon) ? "Kayıtlı Değil" : secilen.Telefon)}";
                    }
                    else if (_sonStokAdaylari != null && _sonStokAdaylari.Count > 0)
                    {
                        // Same range check for stock lists; the name-based fallback above only
                        // ever sets an index inside the list.
                        if (seciliIdx >= _sonStokAdaylari.Count)
                            return $"⚠️ Lütfen 1 ile {_sonStokAdaylari.Count} arasında bir sıra numarası veya listeden bir ürün belirtiniz.";

                        StokAdayi secilen = _sonStokAdaylari[seciliIdx];

                        _sonCariAdaylari.Clear();
                        _sonStokAdaylari.Clear();
                        _sonIslemTuru = null;

                        // The stock pick needs the Stok permission; the state is already cleared
                        // at this point.
                        if (!KullaniciSession.YetkiVarMi("Stok"))
                            return "⛔ Stok Yönetimine erişim yetkiniz bulunmamaktadır.";

                        if (AnaForm.Instance != null)
                        {
                            AnaForm.Instance.Invoke(new Action(() =>
                            {
                                AnaForm.Instance.AsistanStokAramaVeIslem(secilen.StokAdi, secilen.StokID);
                            }));
                        }

                        return $"✅ **{secilen.StokAdi}** ({secilen.StokKodu}) seçildi.\n• Mevcut Miktar: {secilen.MevcutStok:N2} {secilen.Birim}\n• Satış Fiyatı: {secilen.SatisFiyati:N2} TL";
                    }
                }
            }

            // 2. Temizleme ve İşlem Türü tespiti
            string islemTuru = null;
            // Action words are tested in this order, so a message containing both "satış" and
            // "tahsilat" is treated as "hareket".
            if (lower.Contains("hareket") || lower.Contains("satış") || lower.Contains("satis") || lower.Contains("borç") || lower.Contains("alacak"))
                islemTuru = "hareket";
            else if (lower.Contains("tahsilat") || lower.Contains("ödeme") || lower.Contains("odeme") || lower.Contains("tahsil"))
                islemTuru = "tahsilat";
            else if (lower.Contains("ekstre") || lower.Contains("detay"))
                islemTuru = "ekstre";

            // Drops apostrophe suffixes on names. Example: "Carilerden Demir'i bul ve hareket
            // girelim" becomes "Carilerden Demir bul ve hareket girelim"; removing the filler
            // words below then leaves "Demir".
            string clean = System.Text.RegularExpressions.Regex.Replace(raw, "'[a-zA-ZıİğĞüÜşŞöÖçÇ]+", "");
            // Each filler word or phrase is removed as a whole word without regard to case, so
            // "ara" does not cut into "araba". Multi-word entries such as "arama yap" come first
            // so their parts are not stripped separately.
            foreach (var p in new[]
            {
                "arama yap", "arama", "ara", "bulalım", "bulup", "bulsun", "bul", "seçelim", "seçin", "seç", "sec", "filtrele", "getir", "göster", "listele",
                "girelim", "giriniz", "gir", "açalım", "açarmısın", "açar mısın", "açılsın", "aç", "ac", "yapalım", "yapılsın", "yap", "yeni", "bir", "tane", "şunun", "bunun", "şu", "bu",
                "carilerden", "carileri", "cariyi", "cariye", "caride", "cariden", "cariler", "cari", "müşterilerden", "müşterileri", "müşteriyi", "müşteriye", "müşteri", "musteri",
                "tedarikçilerden", "tedarikçileri", "tedarikçiye", "tedarikçi", "tedarikci", "hesaplarından", "hesapları", "hesabından", "hesabını", "hesabına", "hesabı", "hesap",
                "hareketlerini", "hareketini", "hareketleri", "hareketi", "hareketler", "harekete", "hareket", "satışını", "satışı", "satış", "satis",
                "tahsilatını", "tahsilatı", "tahsilat", "ödemesini", "ödemesi", "ödeme", "odeme", "ekstresini", "ekstresi", "ekstre",
                "stoklardan", "stokları", "stoklar", "stok", "ürünlerden", "ürünleri", "ürünler", "ürün", "urun",
                "lütfen", "hadi", "hemen", "bakalım", "açıver", "ver", "gidelim", "git", "ve", "ile", "için", "icin"
            })
            {
                clean = System.Text.RegularExpressions.Regex.Replace(clean, @"\b" + System.Text.RegularExpressions.Regex.Escape(p) + @"\b", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }

            // Leftover punctuation is removed and runs of spaces collapse to one, so the remaining
            // name can be used directly as a LIKE pattern.
            clean = System.Text.RegularExpressions.Regex.Replace(clean, @"[^\w\s]", "").Trim();
            clean = System.Text.RegularExpressions.Regex.Replace(clean, @"\s+", " ").Trim();

            // One remaining character or none is too little to search, so the message moves on to
            // the next handler.
            if (string.IsNullOrWhiteSpace(clean) || clean.Length < 2) return null;

            // 3. YENİ CARİ ARAMA
            System.Collections.Generic.List<CariAdayi> cariMatches = new System.Collections.Generic.List<CariAdayi>();
            // Database errors in the customer search are swallowed by the empty catch, which
            // behaves the same as finding nothing and falls through to the stock search.
            try
            {
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    await conn.OpenAsync();
                    // The LIKE pattern is passed as a parameter and matches name or code; TOP 6
                    // caps the candidate list to the six choices the selection step recognizes.
                    string sql = @"SELECT TOP 6 CariID, CariKodu, [Müşteri Adı], ISNULL([Güncel Bakiye], 0), Telefon 
                                    FROM vw_CariListesi 
                                    WHERE AktifMi = 1 AND ([Müşteri Adı] LIKE @p OR CariKodu LIKE @p)
                                    ORDER BY [Müşteri Adı]";
                    using (var cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@p", $"%{clean}%");
                        using (var reader = await cmd.ExecuteReaderAsync())
                        {
                            while (await reader.ReadAsync())
                            {
                                cariMatches.Add(new CariAdayi
                                {
                                    CariID = reader.GetInt32(0),
                                    CariKodu = reader.IsDBNull(1) ? "" : reader.GetString(1),
                                    MusteriAdi = reader.GetString(2),
                                    Bakiye = Convert.ToDecimal(reader[3]),
                                    Telefon = reader.IsDBNull(4) ? "" : reader.GetString(4)
                                });
                            }
                        }
                    }

                    // When the full phrase matches nothing, each word is tried longest first after
                    // stemming, stopping at the first word that finds anything. Example: "Demir
                    // Ticaretin" tries "Ticaret" before "Demir".
                    if (cariMatches.Count == 0)
                    {
                        List<string> words = clean.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).OrderByDescending(w => w.Length).ToList();
                        foreach (var w in words)
                        {
                            if (w.Length < 3) continue;
                            string stemWord = CleanTurkishStem(w);
                            using (var cmd = new SqlCommand(sql, conn))
                            {
                                cmd.Parameters.AddWithValue("@p", $"%{stemWord}%");
                                using (var reader = await cmd.ExecuteReaderAsync())
                                {
                                    while (await reader.ReadAsync())
                                    {
                                        int cId = reader.GetInt32(0);
                                        // Skips customers already collected, keyed by CariID.
                                        if (!cariMatches.Any(c => c.CariID == cId))
                                        {
                                            cariMatches.Add(new CariAdayi
                                            {
                                                CariID = cId,
                                                CariKodu = reader.IsDBNull(1) ? "" : reader.GetString(1),
                                                MusteriAdi = reader.GetString(2),
                                                Bakiye = Convert.ToDecimal(reader[3]),
                                                Telefon = reader.IsDBNull(4) ? "" : reader.GetString(4)
                                            });
                                        }
                                    }
                                }
                            }
                            if (cariMatches.Count > 0) break;
                        }
                    }
                }
            }
            catch { }

            // A single match opens at once and clears any pending lists, so an older list cannot
            // be picked from after this.
            if (cariMatches.Count == 1)
            {
                CariAdayi tekCari = cariMatches[0];
                _sonCariAdaylari.Clear();
                _sonStokAdaylari.Clear();
                _sonIslemTuru = null;

                // The permission check comes after the state reset but before any UI action.
                if (!KullaniciSession.YetkiVarMi("Cari"))
                    return "⛔ Cari Hesap Yönetimine erişim yetkiniz bulunmamaktadır.";

                if (AnaForm.Instance != null)
                {
                    AnaForm.Instance.Invoke(new Action(() =>
                    {
                        AnaForm.Instance.AsistanCariAramaVeIslem(tekCari.MusteriAdi, tekCari.CariID, islemTuru);
                    }));
                }

                if (islemTuru == "hareket") return $"✅ **{tekCari.MusteriAdi}** hesabı seçildi ve Satış Hareketi Giriş penceresi açıldı. (Güncel Bakiye: {tekCari.Bakiye:N2} TL)";
                if (islemTuru == "tahsilat") return $"✅ **{tekCari.MusteriAdi}** hesabı seçildi ve Tahsilat/Ödeme penceresi açıldı. (Güncel Bakiye: {tekCari.Bakiye:N2} TL)";
                if (islemTuru == "ekstre") return $"✅ **{tekCari.MusteriAdi}** hesabının detaylı hareket ekstresi açıldı. (Güncel Bakiye: {tekCari.Bakiye:N2} TL)";

                return $"✅ **{tekCari.MusteriAdi}** ({tekCari.CariKodu}) cari listesinde bulundu ve seçildi.\n• Güncel Bakiye: {tekCari.Bakiye:N2} TL\n• Telefon: {(string.IsNullOrEmpty(tekCari.Telefon) ? "Kayıtlı Değil" : tekCari.Telefon)}";
            }
            else if (cariMatches.Count > 1)
            {
                // Several matches: the customer screen is filtered by the cleaned text with id -1
                // and no action, and the list is kept so that the next message can choose.
                if (AnaForm.Instance != null)
                {
                    AnaForm.Instance.Invoke(new Action(() =>
                    {
                        AnaForm.Instance.AsistanCariAramaVeIslem(clean, -1, null);
                    }));
                }

                // The new list object becomes the pending selection, and the detected action type
                // is kept with it for the eventual pick.
                _sonCariAdaylari = cariMatches;
                _sonStokAdaylari.Clear();
                _sonIslemTuru = islemTuru;

                StringBuilder res = new StringBuilder();
                res.AppendLine($"🔍 **\"{clean}\"** aramasıyla eşleşen **{cariMatches.Count} cari hesap** bulundu ve ekranda filtrelendi:\n");
                for (int i = 0; i < cariMatches.Count; i++)
                {
                    var c = cariMatches[i];
                    string telText = string.IsNullOrWhiteSpace(c.Telefon) ? "" : " | Tel: " + c.Telefon;
                    // Numbering starts at 1 to match the ordinal words the selection step
                    // understands.
                    res.AppendLine($"**{i + 1}.** **{c.MusteriAdi}** (`{c.CariKodu}`) - Bakiye: `{c.Bakiye:N2} TL`{telText}");
                }
                res.AppendLine("\n👉 Lütfen işlem yapmak istediğiniz carinin **sıra numarasını (1, 2, ...)** veya **soyadını** belirtiniz.");
                return res.ToString();
            }

            // 4. YENİ STOK ARAMASI
            System.Collections.Generic.List<StokAdayi> stokMatches = new System.Collections.Generic.List<StokAdayi>();
            // Reached only when the customer search found nothing; errors are swallowed the same
            // way as in the customer search.
            try
            {
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    await conn.OpenAsync();
                    // Matches name, code or barcode, up to six active items ordered by name.
                    string sql = @"SELECT TOP 6 StokID, StokKodu, StokAdi, ISNULL(MevcutStok, 0), ISNULL(Birim, 'ADET'), ISNULL(SatisFiyati, 0) 
                                       FROM vw_StokListesi 
                                       WHERE AktifMi = 1 AND (StokAdi LIKE @p OR StokKodu LIKE @p OR Barkod LIKE @p)
                                       ORDER BY StokAdi";
                    using (var cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@p", $"%{clean}%");
                        using (var reader = await cmd.ExecuteReaderAsync())
                        {
                            while (await reader.ReadAsync())
                            {
                                stokMatches.Add(new StokAdayi
                                {
                                    StokID = reader.GetInt32(0),
                                    StokKodu = reader.IsDBNull(1) ? "" : reader.GetString(1),
                                    StokAdi = reader.GetString(2),
                                    MevcutStok = Convert.ToDecimal(reader[3]),
                                    Birim = reader.IsDBNull(4) ? "ADET" : reader.GetString(4),
                                    SatisFiyati = Convert.ToDecimal(reader[5])
                                });
                            }
                        }
                    }

                    // The per-word retry runs only for multi-word text and, unlike the customer
                    // retry, in the original word order rather than longest first.
                    if (stokMatches.Count == 0 && clean.Contains(" "))
                    {
                        string[] words = clean.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var w in words)
                        {
                            if (w.Length < 3) continue;
                            string stemWord = CleanTurkishStem(w);
                            using (var cmd = new SqlCommand(sql, conn))
                            {
                                cmd.Parameters.AddWithValue("@p", $"%{stemWord}%");
                                using (var reader = await cmd.ExecuteReaderAsync())
                                {
                                    while (await reader.ReadAsync())
                                    {
                                        int sId = reader.GetInt32(0);
                                        if (!stokMatches.Any(s => s.StokID == sId))
                                        {
                                            stokMatches.Add(new StokAdayi
                                            {
                                                StokID = sId,
                                                StokKodu = reader.IsDBNull(1) ? "" : reader.GetString(1),
                                                StokAdi = reader.GetString(2),
                                                MevcutStok = Convert.ToDecimal(reader[3]),
                                                Birim = reader.IsDBNull(4) ? "ADET" : reader.GetString(4),
                                                SatisFiyati = Convert.ToDecimal(reader[5])
                                            });
                                        }
                                    }
                                }
                            }
                            if (stokMatches.Count > 0) break;
                        }
                    }
                }
            }
            catch { }

            // A single stock match opens directly and clears any pending state, as for customers.
            if (stokMatches.Count == 1)
            {
                StokAdayi tekStok = stokMatches[0];
                _sonCariAdaylari.Clear();
                _sonStokAdaylari.Clear();
                _sonIslemTuru = null;

                if (!KullaniciSession.YetkiVarMi("Stok"))
                    return "⛔ Stok Yönetimine erişim yetkiniz bulunmamaktadır.";

                if (AnaForm.Instance != null)
                {
                    AnaForm.Instance.Invoke(new Action(() =>
                    {
                        AnaForm.Instance.AsistanStokAramaVeIslem(tekStok.StokAdi, tekStok.StokID);
                    }));
                }

                return $"✅ **{tekStok.StokAdi}** ({tekStok.StokKodu}) stok listesinde bulundu ve seçildi.\n• Mevcut Miktar: {tekStok.MevcutStok:N2} {tekStok.Birim}\n• Satış Fiyatı: {tekStok.SatisFiyati:N2} TL";
            }
            else if (stokMatches.Count > 1)
            {
                // Several stock matches filter the stock screen by the text with id -1 and become
                // the pending list; no action type is kept for stock.
                if (AnaForm.Instance != null)
                {
                    AnaForm.Instance.Invoke(new Action(() =>
                    {
                        AnaForm.Instance.AsistanStokAramaVeIslem(clean, -1);
                    }));
                }

                _sonStokAdaylari = stokMatches;
                _sonCariAdaylari.Clear();
                _sonIslemTuru = null;

                StringBuilder sRes = new StringBuilder();
                sRes.AppendLine($"🔍 **\"{clean}\"** aramasıyla eşleşen **{stokMatches.Count} stok kartı** bulundu ve ekranda filtrelendi:\n");
                for (int i = 0; i < stokMatches.Count; i++)
                {
                    var s = stokMatches[i];
                    sRes.AppendLine($"**{i + 1}.** **{s.StokAdi}** (`{s.StokKodu}`) - Stok: `{s.MevcutStok:N2} {s.Birim}` | Satış Fiyatı: `{s.SatisFiyati:N2} TL`");
                }
                sRes.AppendLine("\n👉 Lütfen işlem yapmak istediğiniz ürünün **sıra numarasını (1, 2, ...)** veya **adını** belirtiniz.");
                return sRes.ToString();
            }

            // Genel operasyonel arama komutunu yakalar
            if (System.Text.RegularExpressions.Regex.IsMatch(lower, @"\b(ara|bul|seç|filtrele)"))
            {
                // Only a message containing a search verb such as "ara", "bul", "seç" or
                // "filtrele" as a word start gets a not-found reply; otherwise null lets the other
                // handlers try.
                return $"ℹ️ '{clean}' aramasıyla eşleşen herhangi bir aktif cari veya stok kartı bulunamadı. Lütfen adı veya kodu kontrol ediniz.";
            }

            // Null hands the message to the SQL keyword checks in TryProcessLocalActionAsync.
            return null;
        }

        /// <summary>
        /// Returns (transcript, reply); a null transcript tells the caller that no speech was
        /// recognized and the second item is an error text. The recording is not added to
        /// ChatHistory.
        /// </summary>
        public async Task<(string, string)> SendAudioAsync(byte[] wavBytes)
        {
            // Recordings under 1600 bytes are rejected before any request is made.
            if (wavBytes == null || wavBytes.Length < 1600) // < 0.1 sec
                return (null, "⚠️ Ses kaydı alınamadı veya çok kısa. Lütfen tekrar deneyiniz.");

            string apiKey = GetApiKey();
            if (string.IsNullOrEmpty(apiKey))
                return (null, "⚠️ Sesli asistanı kullanabilmek için lütfen 'AI Ayarları' menüsünden ücretsiz Gemini API anahtarınızı giriniz.");

            try
            {
                // Dinamik olarak çalışan modeli kullan, fallback listesi ile
                string primaryModel = !string.IsNullOrEmpty(CurrentModel) ? CurrentModel : "models/gemini-2.5-flash";
                // The current model is tried first, then the listed ones; when it equals one of
                // them, that model is simply tried twice.
                string[] audioModels = new[] { primaryModel, "models/gemini-2.5-flash", "models/gemini-flash-latest", "models/gemini-3.5-flash" };

                // The WAV bytes are sent inline as base64, so the request size grows with the
                // recording length.
                string audioBase64 = Convert.ToBase64String(wavBytes);

                // Asks for a fixed two-line METIN/YANIT answer; the parser below reads those
                // labels and the same [KOMUT:...] syntax that ProcessTextCommands handles.
                string systemPrompt = "Sen VELRELOR ERP ve Ön Muhasebe Sisteminin Baş Yapay Zeka Yöneticisisin.\n" +
                    "Bu ses kaydını dikkatle dinle ve kullanıcının Türkçe ne söylediğini çöz.\n" +
                    "Çıktını KESİNLİKLE şu iki satırlı formatta ver:\n" +
                    "METIN: [Kullanıcının Türkçe söylediği cümlenin tam transkripti]\n" +
                    "YANIT: [Kullanıcıya verilecek profesyonel ve kısa Türkçe yanıt]\n\n" +
                    "Kullanıcı bir işlem istiyorsa YANIT içine uygun komutu ekle:\n" +
                    "- Ekran açmak için: [KOMUT:EkranAc:modülAdı] (Geçerli modüller: StokBirlestir, CariBirlestir, Depolar, Stoklar, Cariler, Kasa, HizliSatis, YeniFis, Fisler, Cekler, Senetler, ZRaporu, Barkod, Raporlar, Dashboard, Yedekleme, Loglar, SqlScript, Parametreler, Ayarlar, Firma, MobilAyarlar, Lisans, Guncelleme)\n" +
                    "- Cari işlem/hareket için: [KOMUT:CariIslem:cariAdı:islemTürü] (islemTürü: hareket, tahsilat, ekstre)\n" +
                    "- SQL sorgusu için: [KOMUT:SorguCalistir:SELECT ...]\n\n" +
                    "Örnekler:\n" +
                    "METIN: carilerden keremi bul ve hareket girelim\n" +
                    "YANIT: [KOMUT:CariIslem:kerem:hareket] Kerem hesabı seçiliyor ve hareket giriş formu açılıyor.\n\n" +
                    "METIN: stok birleştirelim\n" +
                    "YANIT: [KOMUT:EkranAc:StokBirlestir] Stok Birleştirme ekranını sizin için açıyorum.\n\n" +
                    "METIN: merhaba\n" +
                    "YANIT: Merhaba Sayın Yönetici, size nasıl yardımcı olabilirim?";

                // The prompt and the audio go as two parts of a single user turn; there is no
                // system_instruction or tools, and the JSON is serialized without a naming policy,
                // so the property names go out exactly as written.
                var requestObj = new
                {
                    contents = new[] {
                        new {
                            role = "user",
                            parts = new object[] {
                                new { text = systemPrompt },
                                new { inline_data = new { mime_type = "audio/wav", data = audioBase64 } }
                            }
                        }
                    }
                };

                string jsonReq = JsonSerializer.Serialize(requestObj);

                // 1. AŞAMA: AI Analiz
                foreach (string model in audioModels)
                {
                    // Each model gets its own URL; the same serialized body is reused for every
                    // attempt.
                    string url = $"{SistemParametreleri.Guncel.YapayZekaSunucuAdresi}/v1beta/{model}:generateContent?key={apiKey}";
                    try
                    {
                        // Each attempt has its own 15-second limit on top of the client's 30
                        // seconds; when it expires the OperationCanceledException is caught below
                        // and the next model is tried.
                        using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(15)))
                        {
                            using (var content = new StringContent(jsonReq, Encoding.UTF8, "application/json"))
                            {
                                var response = await _httpClient.PostAsync(url, content, cts.Token);
                                string respBody = await response.Content.ReadAsStringAsync();

                                if (response.IsSuccessStatusCode)
                                {
                                    using (JsonDocument doc = JsonDocument.Parse(respBody))
                                    {
                                        // A success response without candidates throws here and
                                        // goes to the outer catch, which ends the method instead
                                        // of trying the next model.
                                        var candidates = doc.RootElement.GetProperty("candidates")[0];
                                        var parts = candidates.GetProperty("content").GetProperty("parts");
                                        string rawText = "";
                                        foreach (var p in parts.EnumerateArray())
                                        {
                                            if (p.TryGetProperty("text", out var txt)) rawText += txt.GetString();
                                        }

                                        string spokenText = "";
                                        string replyText = "";

                                        // METIN lines set the transcript (the last one wins) and
                                        // YANIT lines are appended to the reply; unlabelled lines
                                        // also join the reply unless they carry a "Söylenen:"
                                        // transcript label and no transcript was found yet.
                                        foreach (string line in rawText.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                                        {
                                            string tLine = line.Trim();
                                            if (tLine.StartsWith("METIN:", StringComparison.OrdinalIgnoreCase)) spokenText = tLine.Substring(6).Trim();
                                            else if (tLine.StartsWith("YANIT:", StringComparison.OrdinalIgnoreCase)) replyText += tLine.Substring(6).Trim() + "\n";
                                            else
                                            {
                                                if (string.IsNullOrEmpty(spokenText) && (tLine.StartsWith("🎙️ Söylenen:") || tLine.StartsWith("Söylenen:")))
                                                {
                                                    spokenText = tLine.Replace("🎙️ Söylenen:", "").Replace("Söylenen:", "").Trim();
                                                }
                                                else replyText += tLine + "\n";
                                            }
                                        }
                                        replyText = replyText.Trim();

                                        // A placeholder transcript still runs through the local
                                        // handlers below, where it usually finds no match.
                                        if (string.IsNullOrEmpty(spokenText)) spokenText = "Sesli komut";

                                        // SENARYOLARI İŞLET
                                        string localAction = await TryProcessLocalActionAsync(spokenText);
                                        if (!string.IsNullOrEmpty(localAction)) return (spokenText, localAction);

                                        string cmdRes = await ProcessTextCommands(replyText);
                                        // The reply comes back with its command blocks removed, or
                                        // with query results for a SorguCalistir command.
                                        return (spokenText, cmdRes);
                                    }
                                }
                                else if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                                {
                                    // Other failing status codes also move on, since nothing after
                                    // this branch stops the loop.
                                    continue; // Model 404, sonraki modele geç
                                }
                            }
                        }
                    }
                    catch (OperationCanceledException) { }
                }

                // Reached when every model failed, returned 404 or timed out.
                return (null, "Sesli komut işlenemedi. Lütfen tekrar deneyiniz.");
            }
            catch (Exception ex)
            {
                // Catches errors outside the per-model timeout handling, such as JSON parsing or a
                // failure in the local handlers.
                return (null, "⚠️ Ses analizi sırasında hata: " + ex.Message);
            }
        }

        // Protected/Private AnaForm metodlarını reflection ile çağırmak için helper metod
        private void CallOpenFormInTab(AnaForm anaForm, Form childForm)
        {
            // Searches only non-public instance methods of that name; when none is found, m is
            // null and the call does nothing.
            var m = typeof(AnaForm).GetMethod("OpenFormInTab", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (m != null) m.Invoke(anaForm, new object[] { childForm });
        }

        /// <summary>
        /// Always requests the statement view ("ekstre") for the named account.
        /// </summary>
        private string ExecuteCariHareketleriniAc(JsonElement args)
        {
            string cariAdi = args.GetProperty("cariAdi").GetString().Trim();
            return ExecuteCariIslemByName(cariAdi, "ekstre");
        }

        // ==========================================================
        // YENİ AKILLI CARİ FORMU AÇMA MOTORU (İSİM BAZLI VE SESLİ UYUMLU)
        // ==========================================================
        public static string ExecuteCariIslemByName(string cariAdi, string islemTuru)
        {
            // Finds one active account by name, first by the whole text and then word by word, and
            // opens it through ExecuteCariIslemDirect.
            if (string.IsNullOrWhiteSpace(cariAdi))
                return "Cari adı belirtilmedi.";

            int cariId = -1;
            string tamAd = "";

            try
            {
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // TOP 1 without ORDER BY: when several names match, the query does not fix
                    // which row comes back.
                    using (var cmd = new SqlCommand("SELECT TOP 1 CariID, [Müşteri Adı] FROM vw_CariListesi WHERE AktifMi = 1 AND [Müşteri Adı] LIKE @adi", conn))
                    {
                        cmd.Parameters.AddWithValue("@adi", "%" + cariAdi.Trim() + "%");
                        using (var r = cmd.ExecuteReader())
                        {
                            if (r.Read())
                            {
                                cariId = r.GetInt32(0);
                                tamAd = r.GetString(1);
                            }
                        }
                    }

                    // İsim içinde doğrudan bulunamadıysa kelime kelime tara
                    if (cariId == -1)
                    {
                        // Words shorter than three characters are skipped, words are not stemmed
                        // here, and the first word that finds any row wins.
                        string[] words = cariAdi.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var w in words)
                        {
                            if (w.Length < 3) continue;
                            using (var cmd2 = new SqlCommand("SELECT TOP 1 CariID, [Müşteri Adı] FROM vw_CariListesi WHERE AktifMi = 1 AND [Müşteri Adı] LIKE @adi", conn))
                            {
                                cmd2.Parameters.AddWithValue("@adi", "%" + w + "%");
                                using (var r2 = cmd2.ExecuteReader())
                                {
                                    if (r2.Read())
                                    {
                                        cariId = r2.GetInt32(0);
                                        tamAd = r2.GetString(1);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { return "Cari aranırken hata: " + ex.Message; }

            // Lookup errors return early inside the catch above, so reaching this check means the
            // query ran and matched nothing.
            if (cariId == -1)
                return $"'{cariAdi}' adında bir cari bulunamadı. Lütfen tam adını kontrol edin.";

            // Yerel formu doğrudan ExecuteCariIslemDirect ile aç
            return ExecuteCariIslemDirect(cariId, tamAd, islemTuru);
        }

        // Public static — hem metin komutları hem fonksiyon çağrısı hem ses kullanır
        public static string ExecuteCariIslemDirect(int cariId, string cariAdi, string islemTuru)
        {
            // Opens customer management on the UI thread and passes the account and action to the
            // first frmCariYonetimi found, checking MDI children first and then all open forms.
            try
            {
                AnaForm anaForm = null;
                foreach (Form f in Application.OpenForms)
                {
                    if (f is AnaForm af) { anaForm = af; break; }
                }
                if (anaForm == null) return "Ana form bulunamadı.";

                bool success = false;
                anaForm.Invoke(new Action(() =>
                {
                    try
                    {
                        // Opens or activates the customer screen first, so the search below can
                        // find it among the children.
                        anaForm.OpenCariYonetimi();
                        foreach (Form f in anaForm.MdiChildren)
                        {
                            if (f is frmCariYonetimi cYonet)
                            {
                                cYonet.AsistanCariIslem(cariId, islemTuru);
                                success = true;
                                break;
                            }
                        }
                        if (!success)
                        {
                            foreach (Form f in Application.OpenForms)
                            {
                                if (f is frmCariYonetimi cYonet)
                                {
                                    cYonet.AsistanCariIslem(cariId, islemTuru);
                                    success = true;
                                    break;
                                }
                            }
                        }
                    }
                    catch { }
                }));

                // The hareket and tahsilat texts are returned whether or not the screen was found;
                // only the default case reports the success flag.
                if (islemTuru == "hareket")
                    return $"✅ **{cariAdi}** cari hesabı seçildi ve Hareket Giriş formu açıldı.";
                if (islemTuru == "tahsilat")
                    return $"✅ **{cariAdi}** cari hesabı seçildi ve Tahsilat/Ödeme formu açıldı.";
                return success ? $"✅ **{cariAdi}** cari hesabı ve hareket ekstresi açıldı." : $"Cari ekranı açılırken form bulunamadı.";
            }
            catch (Exception ex) { return "Ekran açılırken hata: " + ex.Message; }
        }

        /// <summary>
        /// Looks up the account, then opens the movement form as a modal dialog with the
        /// description, quantity and price already filled in.
        /// </summary>
        private string ExecuteHareketFormu(JsonElement args)
        {
            string cariAdi = args.GetProperty("cariAdi").GetString();
            string aciklama = args.GetProperty("aciklama").GetString();
            decimal miktar = 0, fiyat = 0;

            // A quantity sent as a string is parsed with the current culture, so its decimal
            // separator follows the machine's settings; text that does not parse leaves 0.
            if (args.TryGetProperty("miktar", out var mEl))
            {
                if (mEl.ValueKind == JsonValueKind.Number) miktar = mEl.GetDecimal();
                else if (mEl.ValueKind == JsonValueKind.String) decimal.TryParse(mEl.GetString(), out miktar);
            }
            if (args.TryGetProperty("fiyat", out var fEl))
            {
                if (fEl.ValueKind == JsonValueKind.Number) fiyat = fEl.GetDecimal();
                else if (fEl.ValueKind == JsonValueKind.String) decimal.TryParse(fEl.GetString(), out fiyat);
            }

            int cariId = -1;
            string cariTipi = "Müşteri";
            try
            {
                using (var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
                {
                    conn.Open();
                    // The LEFT JOIN supplies CariTipi from Cariler and defaults to "Müşteri" when
                    // there is none; the first active name match is used.
                    using (var cmd = new SqlCommand("SELECT TOP 1 v.CariID, ISNULL(c.CariTipi, 'Müşteri') FROM vw_CariListesi v LEFT JOIN Cariler c ON v.CariID = c.CariID WHERE v.AktifMi = 1 AND v.[Müşteri Adı] LIKE @adi", conn))
                    {
                        cmd.Parameters.AddWithValue("@adi", "%" + cariAdi + "%");
                        using (var r = cmd.ExecuteReader())
                        {
                            if (r.Read())
                            {
                                cariId = r.GetInt32(0);
                                cariTipi = r.GetString(1);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { return "Cari aranırken hata: " + ex.Message; }

            if (cariId == -1)
                return $"'{cariAdi}' adında bir cari bulunamadı. Lütfen doğru ismi sorun.";

            try
            {
                // The first open form serves as the UI-thread dispatcher; with no open forms
                // nothing is shown, yet the success text below is still returned.
                if (Application.OpenForms.Count > 0)
                {
                    Application.OpenForms[0].Invoke(new Action(() =>
                    {
                        // ShowDialog runs inside Invoke, so this method, and the model round that
                        // called it, waits until the user closes the form.
                        using (var frmHareket = new frmHareketGirDegistirSil(cariId, cariTipi, 0, false, 0))
                        {
                            SetControlValue(frmHareket, "txtAciklama", aciklama);
                            // "0.##" drops trailing zeros: 2.50 becomes "2.5" and 3 becomes "3",
                            // with the separator of the current culture.
                            SetControlValue(frmHareket, "txtAdet", miktar.ToString("0.##"));
                            SetControlValue(frmHareket, "txtFiyat", fiyat.ToString("0.##"));
                            frmHareket.ShowDialog();
                        }
                    }));
                }
                // The text returned to the model repeats the values that were put into the form.
                return $"Hareket giriş formu açıldı → Cari: {cariAdi}, Açıklama: {aciklama}, Miktar: {miktar}, Fiyat: {fiyat:N2} TL";
            }
            catch (Exception ex) { return "Form açma hatası: " + ex.Message; }
        }

        /// <summary>
        /// Fills a control by its field name on the form, such as a designer field like
        /// txtAciklama.
        /// </summary>
        private void SetControlValue(Form frm, string controlName, string text)
        {
            // The lookup covers public and non-public instance fields; a missing field, or a field
            // whose value is not a Control, is ignored without error.
            var fields = frm.GetType().GetField(controlName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (fields != null)
            {
                var ctrl = fields.GetValue(frm) as Control;
                if (ctrl != null) ctrl.Text = text;
            }
        }
    }
}
