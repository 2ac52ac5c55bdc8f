namespace comet.Enums
{
    /// <summary>
    /// Members carry explicit values 0 to 9. Renumbering them changes any integer that is stored or
    /// compared.
    /// </summary>
    class MessageBoardEnum
    {
        //消息标题类型
        public enum MessageBoard_SelectType
        {
            //"文档"
            Document = 0,
            //"证件"
            Book = 1,
            //"回执"
            Cert = 2,
            //"录像"
            Record = 3,
            //"拍照"
            Shoot = 4,
            //"扫码/二维码识别"
            BarQrRecog = 5,
            //"票据"
            Invoice = 6,
            //"表单"
            OCR = 7,
            //"合同"
            Contract = 8,
            //"其他"
            Other = 9,
        }
    }
}
