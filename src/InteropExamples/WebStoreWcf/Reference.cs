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
}
