namespace InteropExamples.WebStoreWcf {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.west-wind.com/WebStoreService/", ConfigurationName="WebStoreWcf.WebStoreServiceSoap")]
    public interface WebStoreServiceSoap {
        [System.ServiceModel.OperationContractAttribute(Action="http://www.west-wind.com/WebStoreService/UploadInvoiceString", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool UploadInvoiceString(string InvoiceDataSet, string LineItemsDataSet, string CustomerDataSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.west-wind.com/WebStoreService/UploadInvoice", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool UploadInvoice(System.Data.DataSet InvoiceDataSet, System.Data.DataSet LineItemsDataSet, System.Data.DataSet CustomerDataSet);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(wwDataRowContainer))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.west-wind.com/WebStoreService/DownloadInventoryItem", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        wws_itemsRow DownloadInventoryItem(string Sku);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(wwDataRowContainer))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.west-wind.com/WebStoreService/UploadInventoryItem", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string UploadInventoryItem(wws_itemsRow Item);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(wwDataRowContainer))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.west-wind.com/WebStoreService/UploadInventoryItems", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int UploadInventoryItems(wws_itemsRow[] Items);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(wwDataRowContainer))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.west-wind.com/WebStoreService/GetDescription", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetDescription(string Sku);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(wwDataRowContainer))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.west-wind.com/WebStoreService/DownloadInventoryItems", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        wws_itemsRow[] DownloadInventoryItems(string Category);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(wwDataRowContainer))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.west-wind.com/WebStoreService/DownloadInventoryItemsDataSet", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataSet DownloadInventoryItemsDataSet(string Category);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(wwDataRowContainer))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.west-wind.com/WebStoreService/DownloadInventoryItemString", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string DownloadInventoryItemString(string Sku);
    }
    
}
