/*
 * Saves the voucher form to SQL Server along one of two paths. When _sahaTeklifId is positive it
 * rewrites a field quote in SahaTeklifleri and its items in one transaction, then returns.
 * Otherwise it first runs the sale/purchase block checks and a stock sufficiency prompt outside
 * any transaction. It then inserts or updates the Fisler header, replaces the FisKalemleri rows,
 * writes stock movements through StokDepoServisi and, for invoices with a customer, one
 * CariHareketler entry, all in a second transaction. Header totals are parsed from the form's text
 * boxes, while item values come from the dtKalemler DataTable.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.SqlClient;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
namespace LORBETOR._4
{
	public partial class frmFisGiris : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Returns true only after a commit. It returns false when a block check stops the save,
		/// when the user declines negative stock, or when a caught exception rolls back; caught
		/// errors are shown in a message box, not rethrown.
		/// </summary>
		private bool FisiKaydet()
		{
			bool transferMi = this.IsTransferFisi();
			// Transfer vouchers and vouchers without a positive customer selection get null, which
			// is later written as DBNull.
			int? cariId = (!transferMi && sluCari.EditValue != null && Convert.ToInt32(sluCari.EditValue) > 0) ? Convert.ToInt32(sluCari.EditValue) : null;
			// Totals are read with Turkish number rules, so "1.234,56" parses as 1234.56: the dot
			// is the group separator and the comma is the decimal mark.
			decimal araToplam = decimal.Parse(txtAraToplam.Text, NumberStyles.Any, new CultureInfo("tr-TR"));
			decimal toplamKdv = decimal.Parse(txtToplamKdv.Text, NumberStyles.Any, new CultureInfo("tr-TR"));
			decimal genelToplam = decimal.Parse(txtGenelToplam.Text, NumberStyles.Any, new CultureInfo("tr-TR"));
			// Zero means no warehouse is selected. For transfers this value is used as-is as the
			// outgoing warehouse for every item and for the header DepoID.
			int cikisDepoId = (sluCikisDepo != null && sluCikisDepo.EditValue != null && Convert.ToInt32(sluCikisDepo.EditValue) > 0) ? Convert.ToInt32(sluCikisDepo.EditValue) : 0;
			int girisDepoId = (sluGirisDepo != null && sluGirisDepo.EditValue != null && Convert.ToInt32(sluGirisDepo.EditValue) > 0) ? Convert.ToInt32(sluGirisDepo.EditValue) : 0;
			using (SqlConnection connection = new SqlConnection(DatabaseHelper.BaglantiDizesiAl()))
			{
				connection.Open();
				// The field quote path ends inside this block with a return on both success and
				// failure, so the Fisler logic below never runs for it.
				if (this._sahaTeklifId > 0)
				{
					SqlTransaction tx = connection.BeginTransaction();
					try
					{
						string aciklama = txtGenelAciklama.Text;
						// A blank description on a "Bekleyen Teklif" gets a fixed default text;
						// both Fisler branches below apply the same rule.
						if (string.IsNullOrWhiteSpace(aciklama) && this._fisTuru == "Bekleyen Teklif")
						{
							aciklama = "admin ofisten oluşturdu";
						}
						using (SqlCommand updMaster = new SqlCommand(@"
					UPDATE dbo.SahaTeklifleri
					SET Tarih = @tar, CariID = @cari, Aciklama = @aciklama, AraToplam = @ara, ToplamKdv = @kdv, GenelToplam = @genel
					WHERE TeklifID = @tid", connection, tx))
						{
							updMaster.Parameters.AddWithValue("@tid", this._sahaTeklifId);
							updMaster.Parameters.AddWithValue("@tar", this.deTarih.DateTime);
							updMaster.Parameters.AddWithValue("@cari", (object)cariId ?? DBNull.Value);
							updMaster.Parameters.AddWithValue("@aciklama", aciklama ?? "");
							updMaster.Parameters.AddWithValue("@ara", araToplam);
							updMaster.Parameters.AddWithValue("@kdv", toplamKdv);
							updMaster.Parameters.AddWithValue("@genel", genelToplam);
							updMaster.ExecuteNonQuery();
						}
						// Items are replaced wholesale: every existing row for the quote is
						// deleted and the current grid rows are re-inserted. Because both steps
						// are in tx, a failure leaves the old items in place.
						using (SqlCommand delChild = new SqlCommand("DELETE FROM dbo.SahaTeklifKalemleri WHERE TeklifID = @tid", connection, tx))
						{
							delChild.Parameters.AddWithValue("@tid", this._sahaTeklifId);
							delChild.ExecuteNonQuery();
						}
						// One command is reused for every row. Unit is fixed to N'Adet' and
						// barcode to an empty string.
						using (SqlCommand insChild = new SqlCommand(@"
					INSERT INTO dbo.SahaTeklifKalemleri
						(TeklifID, StokID, DepoID, Barkod, UrunAdi, Birim, Miktar, BirimFiyat, IskontoOrani, KdvOrani, NetTutar, KdvTutari, ToplamTutar)
					VALUES
						(@tid, @stokId, @depoId, @barkod, @urun, N'Adet', @mik, @fiy, @isk, @kdvOr, @net, @kdvTut, @toplam)", connection, tx))
						{
							foreach (DataRow row in this.dtKalemler.Rows)
							{
								// Deleted rows are skipped, because reading the current values of
								// a row in the Deleted state throws.
								if (row.RowState != DataRowState.Deleted)
								{
									string urunAdi = row["UrunAdi"]?.ToString() ?? "";
									// On this path, rows with a blank product name are not saved
									// at all.
									if (!string.IsNullOrWhiteSpace(urunAdi))
									{
										decimal miktar = Convert.ToDecimal((row["Miktar"] != DBNull.Value) ? row["Miktar"] : 0);
										decimal fiyat = Convert.ToDecimal((row["BirimFiyat"] != DBNull.Value) ? row["BirimFiyat"] : 0m);
										decimal iskonto = Convert.ToDecimal((row["IskontoOrani"] != DBNull.Value) ? row["IskontoOrani"] : 0);
										decimal kdv = Convert.ToDecimal((row["KdvOrani"] != DBNull.Value) ? row["KdvOrani"] : 0);
										decimal net = Convert.ToDecimal((row["NetTutar"] != DBNull.Value) ? row["NetTutar"] : 0);
										decimal kdvT = Convert.ToDecimal((row["KdvTutari"] != DBNull.Value) ? row["KdvTutari"] : 0);
										decimal toplam = Convert.ToDecimal((row["ToplamTutar"] != DBNull.Value) ? row["ToplamTutar"] : 0);
										// A positive DepoID on the row wins. Otherwise the default
										// warehouse is read through the same connection and
										// transaction.
										int depoId = (row.Table.Columns.Contains("DepoID") && row["DepoID"] != DBNull.Value && Convert.ToInt32(row["DepoID"]) > 0)
											? Convert.ToInt32(row["DepoID"])
											: StokDepoServisi.VarsayilanDepoIdGetir(connection, tx);

										// A non-positive stock id is stored as NULL below rather
										// than failing the row.
										int stokId = StokDepoServisi.StokIdBulVeyaOlustur(urunAdi, fiyat, kdv, null, connection, tx);
										// Clearing is required: AddWithValue would otherwise pile
										// up duplicate parameter names from the previous row.
										insChild.Parameters.Clear();
										insChild.Parameters.AddWithValue("@tid", this._sahaTeklifId);
										insChild.Parameters.AddWithValue("@stokId", stokId > 0 ? (object)stokId : DBNull.Value);
										insChild.Parameters.AddWithValue("@depoId", depoId > 0 ? (object)depoId : DBNull.Value);
										insChild.Parameters.AddWithValue("@barkod", "");
										insChild.Parameters.AddWithValue("@urun", urunAdi);
										insChild.Parameters.AddWithValue("@mik", miktar);
										insChild.Parameters.AddWithValue("@fiy", fiyat);
										insChild.Parameters.AddWithValue("@isk", iskonto);
										insChild.Parameters.AddWithValue("@kdvOr", kdv);
										insChild.Parameters.AddWithValue("@net", net);
										insChild.Parameters.AddWithValue("@kdvTut", kdvT);
										insChild.Parameters.AddWithValue("@toplam", toplam);
										insChild.ExecuteNonQuery();
									}
								}
							}
						}
						tx.Commit();
						return true;
					}
					catch (Exception ex)
					{
						// Rolls back the header update, the item delete and every inserted item
						// together.
						tx.Rollback();
						MessageBox.Show("Saha teklifi kaydedilirken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return false;
					}
				}
				// Direction comes from substrings of _fisTuru. "Satış Faturası" is outgoing, "Alış
				// İade" is outgoing, "Satış İade" is incoming, and transfers are outgoing. A type
				// containing none of these leaves both flags false, so no stock movement is
				// written later.
				bool stokCikisiMi = (this._fisTuru.Contains("Satış") && !this._fisTuru.Contains("İade")) || this._fisTuru.Contains("Alış İade") || transferMi;
				bool stokGirisiMi = (this._fisTuru.Contains("Alış") && !this._fisTuru.Contains("İade")) || this._fisTuru.Contains("Satış İade");
				if (!transferMi)
				{
					// Returns are excluded from both flags, so they skip the sale/purchase block
					// checks.
					bool satisMi = this._fisTuru.Contains("Satış") && !this._fisTuru.Contains("İade");
					bool alisMi = this._fisTuru.Contains("Alış") && !this._fisTuru.Contains("İade");
					if (satisMi || alisMi)
					{
						// The first product found that is closed for this direction aborts the
						// whole save before any write, after showing which product caused it.
						foreach (DataRow satir in this.dtKalemler.Rows)
						{
							if (satir.RowState != DataRowState.Deleted)
							{
								string urunAdi = (satir["UrunAdi"]?.ToString()?.Trim()) ?? "";
								if (!string.IsNullOrWhiteSpace(urunAdi))
								{
									var stokBilgisi = StokDepoServisi.BarkodVeyaKodCozumle(urunAdi, connection, null, false);
									if (stokBilgisi.Bulundu)
									{
										if (satisMi && stokBilgisi.SatisaKapali)
										{
											XtraMessageBox.Show("'" + stokBilgisi.StokAdi + "' ürünü 'Satışa Kapalı' olarak işaretlendiği için bu fişte kullanılamaz!", "Satışa Kapalı Ürün", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
											return false;
										}
										if (alisMi && stokBilgisi.AlisaKapali)
										{
											XtraMessageBox.Show("'" + stokBilgisi.StokAdi + "' ürünü 'Alışa Kapalı' olarak işaretlendiği için bu fişte kullanılamaz!", "Alışa Kapalı Ürün", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
											return false;
										}
									}
								}
							}
						}
					}
				}
				// The stock check runs when the checkbox is absent or checked, only for outgoing
				// types, and never for "Bekleyen Teklif". It runs before the write transaction and
				// uses service overloads that are given no connection.
				if ((this.chkStokKontrolu == null || this.chkStokKontrolu.Checked) && stokCikisiMi && this._fisTuru != "Bekleyen Teklif")
				{
					foreach (DataRow satir in this.dtKalemler.Rows)
					{
						if (satir.RowState != DataRowState.Deleted)
						{
							string urunAdiKontrol = (satir["UrunAdi"]?.ToString()?.Trim()) ?? "";
							if (!string.IsNullOrWhiteSpace(urunAdiKontrol))
							{
								// A missing quantity counts as 1 here, while the insert below
								// stores it as 0.
								decimal istenenMiktar = Convert.ToDecimal((satir["Miktar"] != DBNull.Value) ? satir["Miktar"] : 1);
								// Transfers check every row against the outgoing warehouse. Other
								// types use the row's warehouse or the default one.
								int depoIdKontrol = transferMi ? cikisDepoId :
								(satir.Table.Columns.Contains("DepoID") && satir["DepoID"] != DBNull.Value && Convert.ToInt32(satir["DepoID"]) > 0
								 ? Convert.ToInt32(satir["DepoID"])
								 : StokDepoServisi.VarsayilanDepoIdGetir());
								int stok = StokDepoServisi.StokIdBulVeyaOlustur(urunAdiKontrol, Convert.ToDecimal((satir["BirimFiyat"] != DBNull.Value) ? satir["BirimFiyat"] : 0), Convert.ToDecimal((satir["KdvOrani"] != DBNull.Value) ? satir["KdvOrani"] : 0), null, null, null);
								decimal current = StokDepoServisi.StokBakiyeGetir(stok, depoIdKontrol);
								// Example: a balance of 3 against a request of 5 prompts with a
								// remaining balance of -2.00. Products allowed negative stock get
								// no prompt. Each short row prompts separately, and one "No"
								// cancels the save before anything is written.
								if (current < istenenMiktar && !StokDepoServisi.NegatifStokIzniVarMi(stok, null, null))
								{
									// Eğer transfer ise çıkış depo adını göster
									string depoAdiKayit = transferMi ? ("Çıkış Deposu (" + sluCikisDepo.Text + ")") : "seçilen depoda";
									DialogResult dialogResult = XtraMessageBox.Show($"'{urunAdiKontrol}' ürünü için {depoAdiKayit} yeterli stok bulunmuyor!\n\n" + $"Mevcut Stok: {current:N2}\n" + $"Çıkılmak İstenen: {istenenMiktar:N2}\n" + $"Kalan Bakiye: {current - istenenMiktar:N2}\n\n" + "Stok miktarının EKSİYE (-) düşmesine izin verilsin mi?", "Yetersiz Stok Uyarısı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
									if (dialogResult != DialogResult.Yes)
									{
										return false;
									}
								}
							}
						}
					}
				}
				// From here every write, including those inside StokDepoServisi that receive this
				// transaction, commits or rolls back as one unit.
				SqlTransaction transaction = connection.BeginTransaction();
				try
				{
					int fisId = this._fisId;
					// _fisId of 0 marks a new voucher. OUTPUT INSERTED.FisID returns the new key
					// that every item and movement below references.
					if (this._fisId == 0)
					{
						SqlCommand cmdFis = new SqlCommand("INSERT INTO Fisler (FisTuru, FisNo, Tarih, CariID, DepoID, Aciklama, AraToplam, ToplamKdv, GenelToplam) \r\n                                          OUTPUT INSERTED.FisID\r\n                                          VALUES (@tur, @no, @tar, @cari, @depoId, @aciklama, @ara, @kdv, @genel)", connection, transaction);
						cmdFis.Parameters.AddWithValue("@tur", this._fisTuru);
						cmdFis.Parameters.AddWithValue("@no", txtFisNo.Text);
						cmdFis.Parameters.AddWithValue("@tar", this.deTarih.DateTime);
						cmdFis.Parameters.AddWithValue("@cari", (object)cariId ?? DBNull.Value);
						// The header stores a warehouse only for transfers (the outgoing one);
						// other types store NULL.
						cmdFis.Parameters.AddWithValue("@depoId", transferMi ? (object)cikisDepoId : DBNull.Value);
						string genelAciklama = this.txtGenelAciklama.Text;
						if (string.IsNullOrWhiteSpace(genelAciklama) && this._fisTuru == "Bekleyen Teklif")
						{
							genelAciklama = "admin ofisten oluşturdu";
						}
						cmdFis.Parameters.AddWithValue("@aciklama", genelAciklama);
						cmdFis.Parameters.AddWithValue("@ara", araToplam);
						cmdFis.Parameters.AddWithValue("@kdv", toplamKdv);
						cmdFis.Parameters.AddWithValue("@genel", genelToplam);
						fisId = (int)cmdFis.ExecuteScalar();
					}
					else
					{
						// Editing first removes everything the previous save produced: items,
						// stock movements and the customer entry. Re-inserting below then does not
						// double count stock or balances.
						SqlCommand cmdFis = new SqlCommand("UPDATE Fisler SET FisTuru=@tur, FisNo=@no, Tarih=@tar, CariID=@cari, DepoID=@depoId, Aciklama=@aciklama, AraToplam=@ara, ToplamKdv=@kdv, GenelToplam=@genel WHERE FisID=@fid", connection, transaction);
						cmdFis.Parameters.AddWithValue("@fid", this._fisId);
						cmdFis.Parameters.AddWithValue("@tur", this._fisTuru);
						cmdFis.Parameters.AddWithValue("@no", txtFisNo.Text);
						cmdFis.Parameters.AddWithValue("@tar", this.deTarih.DateTime);
						cmdFis.Parameters.AddWithValue("@cari", (object)cariId ?? DBNull.Value);
						cmdFis.Parameters.AddWithValue("@depoId", transferMi ? (object)cikisDepoId : DBNull.Value);
						string genelAciklama = this.txtGenelAciklama.Text;
						if (string.IsNullOrWhiteSpace(genelAciklama) && this._fisTuru == "Bekleyen Teklif")
						{
							genelAciklama = "admin ofisten oluşturdu";
						}
						cmdFis.Parameters.AddWithValue("@aciklama", genelAciklama);
						cmdFis.Parameters.AddWithValue("@ara", araToplam);
						cmdFis.Parameters.AddWithValue("@kdv", toplamKdv);
						cmdFis.Parameters.AddWithValue("@genel", genelToplam);
						cmdFis.ExecuteNonQuery();
						SqlCommand delKalemler = new SqlCommand("DELETE FROM FisKalemleri WHERE FisID=@fid", connection, transaction);
						delKalemler.Parameters.AddWithValue("@fid", this._fisId);
						delKalemler.ExecuteNonQuery();
						StokDepoServisi.FisStokHareketleriniSil(this._fisId, connection, transaction);
						// The previous voucher number is used because txtFisNo may have been
						// changed since loading.
						if (!string.IsNullOrEmpty(this._eskiFisNo))
						{
							// Old customer entries are matched by the exact description written
							// for this voucher type and the previous voucher number.
							SqlCommand cmdDelCari = new SqlCommand("DELETE FROM CariHareketler WHERE Aciklama = @eskiAck", connection, transaction);
							// This text must stay identical in format to the @ack written further
							// down, or edits will leave the old customer entry behind.
							cmdDelCari.Parameters.AddWithValue("@eskiAck", this._fisTuru + " - Fiş No: " + this._eskiFisNo);
							cmdDelCari.ExecuteNonQuery();
						}
					}
					// OUTPUT INSERTED.KalemID gives each item's key, so its stock movements can
					// point back to that exact row.
					SqlCommand cmdKalem = new SqlCommand("INSERT INTO FisKalemleri (FisID, Barkod, UrunAdi, Miktar, BirimFiyat, IskontoOrani, KdvOrani, NetTutar, KdvTutari, ToplamTutar, DepoID, StokID)\r\n                                        OUTPUT INSERTED.KalemID\r\n                                        VALUES (@fid, @barkod, @urun, @mik, @fiy, @isk, @kdvOr, @net, @kdvTut, @toplam, @depoId, @stokId)", connection, transaction);
					foreach (DataRow satir in this.dtKalemler.Rows)
					{
						if (satir.RowState != DataRowState.Deleted)
						{
							// Unlike the field quote path, rows with an empty product name are
							// still inserted here.
							string urunAdi = (satir["UrunAdi"]?.ToString()) ?? "";
							decimal miktar = Convert.ToDecimal((satir["Miktar"] != DBNull.Value) ? satir["Miktar"] : 0);
							decimal fiyat = Convert.ToDecimal((satir["BirimFiyat"] != DBNull.Value) ? satir["BirimFiyat"] : 0m);
							decimal iskonto = Convert.ToDecimal((satir["IskontoOrani"] != DBNull.Value) ? satir["IskontoOrani"] : 0);
							decimal kdv = Convert.ToDecimal((satir["KdvOrani"] != DBNull.Value) ? satir["KdvOrani"] : 0);
							decimal net = Convert.ToDecimal((satir["NetTutar"] != DBNull.Value) ? satir["NetTutar"] : 0);
							decimal kdvT = Convert.ToDecimal((satir["KdvTutari"] != DBNull.Value) ? satir["KdvTutari"] : 0);
							decimal toplam = Convert.ToDecimal((satir["ToplamTutar"] != DBNull.Value) ? satir["ToplamTutar"] : 0);
							int kalemDepoId = transferMi ? cikisDepoId :
								(satir.Table.Columns.Contains("DepoID") && satir["DepoID"] != DBNull.Value && Convert.ToInt32(satir["DepoID"]) > 0
								 ? Convert.ToInt32(satir["DepoID"])
								 : StokDepoServisi.VarsayilanDepoIdGetir(connection, transaction));
							int stokId = StokDepoServisi.StokIdBulVeyaOlustur(urunAdi, fiyat, kdv, null, connection, transaction);
							cmdKalem.Parameters.Clear();
							cmdKalem.Parameters.AddWithValue("@fid", fisId);
							cmdKalem.Parameters.AddWithValue("@barkod", "");
							cmdKalem.Parameters.AddWithValue("@urun", urunAdi);
							cmdKalem.Parameters.AddWithValue("@mik", miktar);
							cmdKalem.Parameters.AddWithValue("@fiy", fiyat);
							cmdKalem.Parameters.AddWithValue("@isk", iskonto);
							cmdKalem.Parameters.AddWithValue("@kdvOr", kdv);
							cmdKalem.Parameters.AddWithValue("@net", net);
							cmdKalem.Parameters.AddWithValue("@kdvTut", kdvT);
							cmdKalem.Parameters.AddWithValue("@toplam", toplam);
							// Transfer ise kalem deposu geçici olarak çıkış deposu gibi set edilip aşağıda hareketle iki yönlü işlenecek.
							cmdKalem.Parameters.AddWithValue("@depoId", kalemDepoId > 0 ? (object)kalemDepoId : DBNull.Value);
							cmdKalem.Parameters.AddWithValue("@stokId", stokId > 0 ? (object)stokId : DBNull.Value);
							int kalemId = Convert.ToInt32(cmdKalem.ExecuteScalar());
							// Movements are written only when a stock id was resolved, the
							// quantity is positive and the type is not "Bekleyen Teklif". A
							// pending quote therefore stores items without touching stock.
							if (stokId > 0 && miktar > 0 && this._fisTuru != "Bekleyen Teklif")
							{
								if (transferMi)
								{
									// A transfer writes a pair of movements on the same item: out
									// of the outgoing warehouse and into the incoming one. Each
									// description names the opposite warehouse.
									StokDepoServisi.StokHareketiKaydet(stokId, cikisDepoId, "ÇIKIŞ", "Depo Transferi", miktar, fiyat, toplam, kdv, fisId, kalemId, null, "Depo Transferi (" + txtFisNo.Text + ") -> " + sluGirisDepo.Text, 1, connection, transaction);
									StokDepoServisi.StokHareketiKaydet(stokId, girisDepoId, "GİRİŞ", "Depo Transferi", miktar, fiyat, toplam, kdv, fisId, kalemId, null, "Depo Transferi (" + txtFisNo.Text + ") <- " + sluCikisDepo.Text, 1, connection, transaction);
								}
								else
								{
									// Outgoing takes precedence over incoming. When neither flag
									// is set, or no warehouse was resolved, the item is saved
									// without a movement.
									string islem = "";
									if (stokCikisiMi)
									{
										islem = "ÇIKIŞ";
									}
									else if (stokGirisiMi)
									{
										islem = "GİRİŞ";
									}
									if (!string.IsNullOrEmpty(islem) && kalemDepoId > 0)
									{
										StokDepoServisi.StokHareketiKaydet(stokId, kalemDepoId, islem, this._fisTuru, miktar, fiyat, toplam, kdv, fisId, kalemId, (cariId.HasValue && cariId.Value > 0) ? cariId : null, this._fisTuru + " - " + txtFisNo.Text, 1, connection, transaction);
									}
								}
							}
						}
					}
					// A single customer entry covers the whole voucher total, not each line, and
					// only for non-transfer types whose name contains "Fatura".
					if (!transferMi && this._fisTuru.Contains("Fatura") && cariId.HasValue && cariId.Value > 0)
					{
						// Sale invoices are debit and other invoices credit, then returns
						// override: "Alış İade" becomes debit and "Satış İade" credit. Example:
						// "Alış Faturası" gives "Alacak".
						string hareketTipi = this._fisTuru.Contains("Satış Fatura") ? "Borç" : "Alacak";
						if (this._fisTuru.Contains("Alış İade"))
						{
							hareketTipi = "Borç";
						}
						if (this._fisTuru.Contains("Satış İade"))
						{
							hareketTipi = "Alacak";
						}
						// The grand total is stored as both Tutar and NetTutar, with quantity 1,
						// VAT amount 0 and KullaniciID fixed at 1.
						SqlCommand cmdCariHareket = new SqlCommand("INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID)\r\n                                              VALUES (@cid, @islem, @ack, @mik, @fiy, @tutar, @tar, @kdv, 0, @tutar, 1)", connection, transaction);
						cmdCariHareket.Parameters.AddWithValue("@cid", cariId.Value);
						cmdCariHareket.Parameters.AddWithValue("@islem", hareketTipi);
						cmdCariHareket.Parameters.AddWithValue("@ack", this._fisTuru + " - Fiş No: " + txtFisNo.Text);
						cmdCariHareket.Parameters.AddWithValue("@mik", 1);
						cmdCariHareket.Parameters.AddWithValue("@fiy", genelToplam);
						cmdCariHareket.Parameters.AddWithValue("@tutar", genelToplam);
						cmdCariHareket.Parameters.AddWithValue("@tar", this.deTarih.DateTime);
						cmdCariHareket.Parameters.AddWithValue("@kdv", 0);
						cmdCariHareket.ExecuteNonQuery();
					}
					// Only after the commit are the stock check preference persisted and a log
					// line written.
					transaction.Commit();
					if (this.chkStokKontrolu != null)
					{
						SetStokKontroluAyari(this.chkStokKontrolu.Checked);
					}
					try
					{
						// A logging failure is swallowed, so it cannot turn an already committed
						// save into a false result.
						Logger.Kaydet("Fiş İşlemi", _fisTuru, $"{_fisTuru} kaydedildi. Fiş No: {txtFisNo.Text}, Tutar: {genelToplam:N2} TL");
					}
					catch {}
					return true;
				}
				catch (Exception ex2)
				{
					// Undoes the header, items, movements and customer entry written so far in
					// this save.
					transaction.Rollback();
					MessageBox.Show("Kaydetme sırasında hata: " + ex2.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
			}
		}
		/// <summary>
		/// Replaces the grid's default message for an unparsable cell value with a Turkish hint
		/// that only numbers are allowed, shown as an error on the editor.
		/// </summary>
		private void GvKalemler_InvalidValueException(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
		{
			e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError;
			e.ErrorText = "Lütfen geçerli bir sayısal değer giriniz! (Harf kullanılamaz)";
		}

		/// <summary>
		/// Releases the designer's component container only on explicit disposal, then lets the
		/// base form release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
