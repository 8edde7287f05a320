// Stand-in for the SOAP web store service whose client contract is WebStoreServiceSoap; the real
// service can't be had here. It keeps the items in memory and serves them over BasicHttpBinding at
// the URL in the first argument (default http://localhost:8733/webstore) until it is stopped.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Serialization;
using InteropExamples.WebStoreWcf;

namespace WebStore
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WebStoreService : WebStoreServiceSoap
    {
        Dictionary<string, wws_itemsRow> items = new Dictionary<string, wws_itemsRow>();

        /// <summary>
        /// The last invoice uploaded: InvoiceDataSet, LineItemsDataSet and CustomerDataSet
        /// </summary>
        public DataSet[] Invoice { get; set; }

        static void Main(string[] args)
        {
            var host = new ServiceHost(new WebStoreService());
            host.AddServiceEndpoint(typeof(WebStoreServiceSoap), new BasicHttpBinding(), args.Length > 0 ? args[0] : "http://localhost:8733/webstore");
            host.Open();
            Console.WriteLine("Web store service at " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }

        public string UploadInventoryItem(wws_itemsRow Item)
        {
            items[Item.Sku] = Item;
            return Item.Sku;
        }

        public int UploadInventoryItems(wws_itemsRow[] Items)
        {
            foreach (wws_itemsRow item in Items)
                UploadInventoryItem(item);
            return Items.Length;
        }

        public wws_itemsRow DownloadInventoryItem(string Sku)
        {
            wws_itemsRow item;
            items.TryGetValue(Sku, out item);
            return item;
        }

        public string GetDescription(string Sku)
        {
            return DownloadInventoryItem(Sku)?.Description;
        }

        public string DownloadInventoryItemString(string Sku)
        {
            wws_itemsRow item = DownloadInventoryItem(Sku);
            if (item == null)
                return null;

            var writer = new StringWriter();
            new XmlSerializer(typeof(wws_itemsRow)).Serialize(writer, item);
            return writer.ToString();
        }

        public wws_itemsRow[] DownloadInventoryItems(string Category)
        {
            return items.Values.Where(item => item.Category == Category).ToArray();
        }

        public DataSet DownloadInventoryItemsDataSet(string Category)
        {
            var ds = new DataSet();
            DataTable table = ds.Tables.Add("wws_items");
            table.Columns.Add("Sku");
            table.Columns.Add("Description");
            table.Columns.Add("Category");
            foreach (wws_itemsRow item in DownloadInventoryItems(Category))
                table.Rows.Add(item.Sku, item.Description, item.Category);
            return ds;
        }

        public bool UploadInvoice(DataSet InvoiceDataSet, DataSet LineItemsDataSet, DataSet CustomerDataSet)
        {
            Invoice = new[] { InvoiceDataSet, LineItemsDataSet, CustomerDataSet };
            return InvoiceDataSet != null;
        }

        public bool UploadInvoiceString(string InvoiceDataSet, string LineItemsDataSet, string CustomerDataSet)
        {
            return UploadInvoice(ReadDataSet(InvoiceDataSet), ReadDataSet(LineItemsDataSet), ReadDataSet(CustomerDataSet));
        }

        static DataSet ReadDataSet(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;

            var ds = new DataSet();
            ds.ReadXml(new StringReader(xml));
            return ds;
        }
    }
}
