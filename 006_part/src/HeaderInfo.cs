namespace SyteNia
{
    /// <summary>
    /// The part list's header fields, printed as a block at the top of the first page.
    /// </summary>
    public class HeaderInfo
    {
        public string CustomerName = "";
        public string CustomerNumber = "";
        public string OrderNumber = "";
        public string SiteName = "";
        public string EstimateNumber = "";
        public string EstimateVersionNumber = "";
        public string HouseType = "";
        public string RoomDescription = "";
    }
}
