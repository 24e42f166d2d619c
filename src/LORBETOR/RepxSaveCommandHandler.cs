/*
 * Takes over the report designer's Save and Save As commands so that the active report's layout is
 * written as XML to a path held by this handler. CanHandleCommand claims only those two commands
 * and leaves every other command to the designer's default handling. HandleCommand then sends each
 * one to Save or SaveAs. Both write the layout, mark the panel as saved and show the outcome in a
 * message box. Save As replaces the stored path, so later Save commands write to the newly chosen
 * file.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UserDesigner;
using System;
using System.IO;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public class RepxSaveCommandHandler : ICommandHandler
    {
        private readonly XRDesignMdiController _controller;
        /// <summary>
        /// Not readonly because SaveAs replaces it, and Save writes to whatever value it holds at
        /// the time.
        /// </summary>
        private string _filePath;

        public RepxSaveCommandHandler(XRDesignMdiController controller, string filePath)
        {
            _controller = controller;
            _filePath = filePath;
        }

        public bool CanHandleCommand(ReportCommand command, ref bool defaultHandler)
        {
            // For SaveFile, defaultHandler becomes false and the method returns true. For any
            // other command, it becomes true and the method returns false, so the designer handles
            // it.
            defaultHandler = (command != ReportCommand.SaveFile && command != ReportCommand.SaveFileAs);
            return !defaultHandler;
        }

        public void HandleCommand(ReportCommand command, object[] args)
        {
            if (command == ReportCommand.SaveFile)
                Save();
            else if (command == ReportCommand.SaveFileAs)
                SaveAs();
        }

        private void Save()
        {
            var panel = _controller.ActiveDesignPanel;
            // With no active panel or no report there is nothing to write, so the method returns
            // without any message.
            if (panel?.Report == null) return;

            try
            {
                // Gelen dosya yoluna kaydet
                panel.Report.SaveLayoutToXml(_filePath);

                // DevExpress'in "Kaydedilmemiş değişiklik" yıldızını temizle
                panel.ReportState = ReportState.Saved;

                XtraMessageBox.Show($"'{Path.GetFileName(_filePath)}' şablonu başarıyla kaydedildi.",
                                    "Şablon Kaydedildi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // The ReportState assignment is skipped when the write throws, so the panel keeps
                // its unsaved state.
                XtraMessageBox.Show("Şablon kaydedilirken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SaveAs()
        {
            var panel = _controller.ActiveDesignPanel;
            if (panel?.Report == null) return;

            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = "DevExpress Rapor Şablonu (*.repx)|*.repx";
                // The dialog opens in the current file's folder with its name filled in.
                sfd.InitialDirectory = Path.GetDirectoryName(_filePath);
                sfd.FileName = Path.GetFileName(_filePath);

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The path is replaced before the write, so later Save commands target
                        // this file even if this write fails.
                        _filePath = sfd.FileName; // Yeni dosya yolunu hafızada tutuyoruz
                        // A file chosen as "Invoice.repx" gives the display name "Invoice".
                        panel.Report.DisplayName = Path.GetFileNameWithoutExtension(_filePath);
                        panel.Report.SaveLayoutToXml(_filePath);
                        panel.ReportState = ReportState.Saved;

                        XtraMessageBox.Show($"'{Path.GetFileName(_filePath)}' şablonu yeni adıyla kaydedildi.",
                                            "Şablon Kaydedildi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show("Şablon kaydedilirken hata: " + ex.Message, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
    }
}
