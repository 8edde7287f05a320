/*
 * Hosts the web store service in-process on a free loopback port and talks to it through the
 * generated SOAP client, so each call goes through real HTTP and XML serialization. xUnit runs the
 * constructor before each test, which gives every test a fresh service seeded with three items:
 * two Office and one Kitchen. Dispose closes the host afterwards. Tests may also read the service
 * object directly to see what arrived.
 */
using System;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using InteropExamples.WebStoreWcf;
using WebStore;
using Xunit;

public class WebStoreTests : IDisposable
{
    WebStoreService service = new WebStoreService();
    ServiceHost host;
    WebStoreServiceSoapClient client;

    public WebStoreTests()
    {
        // Port 0 makes the system pick a free port; the listener is stopped right away so
        // ServiceHost can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint) listener.LocalEndpoint).Port + "/webstore";
        listener.Stop();
        // Passing an instance to ServiceHost needs InstanceContextMode.Single, and it lets the
        // test read the same object that serves the calls.
        host = new ServiceHost(service);
        host.AddServiceEndpoint(typeof(WebStoreServiceSoap), new BasicHttpBinding(), url);
        host.Open();
        client = new WebStoreServiceSoapClient(new BasicHttpBinding(), new EndpointAddress(url));
        client.UploadInventoryItems(new[] {
            new wws_itemsRow { Sku = "PEN", Description = "Fountain pen", Category = "Office" },
            new wws_itemsRow { Sku = "INK", Description = "Blue ink", Category = "Office" },
            new wws_itemsRow { Sku = "MUG", Description = "Coffee mug", Category = "Kitchen" } });
    }

    public void Dispose()
    {
        host.Close();
    }

    [Fact]
    public void UploadsItems()
    {
        Assert.Equal("CUP", client.UploadInventoryItem(new wws_itemsRow { Sku = "CUP", Description = "Tea cup", Category = "Kitchen" }));
        // Uploading an existing Sku replaces the item, so the count is 1 and PEN's description
        // changes.
        Assert.Equal(1, client.UploadInventoryItems(new[] { new wws_itemsRow { Sku = "PEN", Description = "Red pen", Category = "Office" } }));
        Assert.Equal("Tea cup", client.GetDescription("CUP"));
        Assert.Equal("Red pen", client.GetDescription("PEN"));
    }

    [Fact]
    public void DownloadsAnItem()
    {
        wws_itemsRow item = client.DownloadInventoryItem("INK");
        Assert.Equal("Blue ink Office", item.Description + " " + item.Category);
        Assert.Equal("Blue ink", client.GetDescription("INK"));
        // The string form is the item serialized as XML, so the check looks for the Description
        // element's closing tag.
        Assert.Contains(">Blue ink</Description>", client.DownloadInventoryItemString("INK"));
        Assert.Null(client.DownloadInventoryItem("NONE"));
        Assert.Null(client.GetDescription("NONE"));
        Assert.Null(client.DownloadInventoryItemString("NONE"));
    }

    [Fact]
    public void DownloadsACategory()
    {
        // Only the two Office items come back, in the order they were seeded.
        Assert.Equal(new[] { "PEN", "INK" }, Array.ConvertAll(client.DownloadInventoryItems("Office"), item => item.Sku));
        DataTable table = client.DownloadInventoryItemsDataSet("Kitchen").Tables["wws_items"];
        Assert.Equal(1, table.Rows.Count);
        Assert.Equal("Coffee mug", table.Rows[0]["Description"]);
    }

    [Fact]
    public void UploadsAnInvoice()
    {
        var invoice = new DataSet("Invoice");
        invoice.Tables.Add("wws_invoice").Columns.Add("InvNo");
        invoice.Tables[0].Rows.Add("1001");
        Assert.True(client.UploadInvoice(invoice, null, null));
        // Reads the uploaded set on the service object itself, after its round trip through SOAP
        // serialization.
        Assert.Equal("1001", service.Invoice[0].Tables["wws_invoice"].Rows[0]["InvNo"]);
        // A null invoice set fails even when line items and customer are given.
        Assert.False(client.UploadInvoice(null, invoice, invoice));

        // The string form takes DataSet XML; an empty string arrives as no set, so Invoice[1] is
        // null.
        Assert.True(client.UploadInvoiceString(invoice.GetXml(), "", null));
        Assert.Equal("1001", service.Invoice[0].Tables["wws_invoice"].Rows[0]["InvNo"]);
        Assert.Null(service.Invoice[1]);
        Assert.False(client.UploadInvoiceString("", invoice.GetXml(), null));
    }
}
