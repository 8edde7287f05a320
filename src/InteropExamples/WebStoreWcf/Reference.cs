namespace InteropExamples.WebStoreWcf {
    
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(wws_itemsRow))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.west-wind.com/WebStoreService/")]
    public partial class wwDataRowContainer {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.west-wind.com/WebStoreService/")]
    public partial class wws_itemsRow : wwDataRowContainer {
        
        public string Sku { get; set; }
        
        public string Description { get; set; }
        
        public string Category { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WebStoreServiceSoapClient : System.ServiceModel.ClientBase<WebStoreServiceSoap>, WebStoreServiceSoap {
        
        public WebStoreServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool UploadInvoiceString(string InvoiceDataSet, string LineItemsDataSet, string CustomerDataSet) {
            return base.Channel.UploadInvoiceString(InvoiceDataSet, LineItemsDataSet, CustomerDataSet);
        }
        
        public bool UploadInvoice(System.Data.DataSet InvoiceDataSet, System.Data.DataSet LineItemsDataSet, System.Data.DataSet CustomerDataSet) {
            return base.Channel.UploadInvoice(InvoiceDataSet, LineItemsDataSet, CustomerDataSet);
        }
        
        public wws_itemsRow DownloadInventoryItem(string Sku) {
            return base.Channel.DownloadInventoryItem(Sku);
        }
        
        public string UploadInventoryItem(wws_itemsRow Item) {
            return base.Channel.UploadInventoryItem(Item);
        }
        
        public int UploadInventoryItems(wws_itemsRow[] Items) {
            return base.Channel.UploadInventoryItems(Items);
        }
        
        public string GetDescription(string Sku) {
            return base.Channel.GetDescription(Sku);
        }
        
        public wws_itemsRow[] DownloadInventoryItems(string Category) {
            return base.Channel.DownloadInventoryItems(Category);
        }
        
        public System.Data.DataSet DownloadInventoryItemsDataSet(string Category) {
            return base.Channel.DownloadInventoryItemsDataSet(Category);
        }
        
        public string DownloadInventoryItemString(string Sku) {
            return base.Channel.DownloadInventoryItemString(Sku);
        }
    }
}
