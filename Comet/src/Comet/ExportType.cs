namespace comet
{
    /// <summary>
    /// MainWindow.IsWhichMode values of the conversion modes that DocConvertModule exports: 1 picture
    /// to Word, 2 picture to PDF, 3 PDF to Word, 4 PDF to Excel.
    /// </summary>
    public enum ExportType
    {
        WORD_PRO = 1,
        PDF_PRO = 2,
        PDF_TO_WORD_PRO = 3,
        PDF_TO_EXCEL_PRO = 4,
    }
}
