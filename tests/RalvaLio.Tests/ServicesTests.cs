/*
 * Exercises the two service clients and the settings reader against the running server, with each
 * test body run through UI.Run. Every client is created, called and closed inside one test, so no
 * connection is shared between tests. The Server collection keeps these tests from running in
 * parallel with the other classes that use the same server.
 */
using System;
using System.Data;
using System.Linq;
using RalvaLio.AppServices;
using RalvaLio.DataServices;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // The service clients against the data server stand-in, and the settings file.
    //====================================================================================
    [Collection("Server")]
    public class ServicesTests
    {
        [Fact]
        public void BothServicesAnswerTestConnection()
        {
            // Both clients must answer before either is closed; a false from either fails the
            // test.
            UI.Run(() =>
            {
                DataServicesClient data = new DataServicesClient();
                AppsClient apps = new AppsClient();
                Assert.True(data.TestConnection());
                Assert.True(apps.TestConnection());
                data.Close();
                apps.Close();
            });
        }

        [Fact]
        public void AppsAndTheirProfiles()
        {
            UI.Run(() =>
            {
                AppsClient client = new AppsClient();
                // Apps are looked up for one user and language, and the result is read from the
                // table named Apps.
                DataTable apps = client.GetApps(@"DOMAIN\user", "en").Tables["Apps"];
                // Names are sorted before comparing, so the order the service returns rows in does
                // not matter.
                Assert.Equal(new[] { "EJob", "EPDI" }, apps.Rows.Cast<DataRow>().Select(r => r["Name"].ToString()).OrderBy(n => n));

                // EPDI is found by its fixed ID, but EJob's ID is taken from the Apps table, so
                // the second lookup depends on the first call.
                DataTable epdi = client.GetAppProfile(@"DOMAIN\user", "en", FRM_Main.EPDI_AppID).Tables["Profile"];
                Assert.Equal("RalvaLio.MachineReceipt", epdi.Rows[0]["ControlTypeName"]);
                string ejobID = apps.Select("Name = 'EJob'")[0]["ID"].ToString();
                DataTable ejob = client.GetAppProfile(@"DOMAIN\user", "en", ejobID).Tables["Profile"];
                Assert.Equal("RalvaLio.FRM_SelfServiceJob", ejob.Rows[0]["ControlTypeName"]);
                // A fresh random ID matches no app, so the Profile table is expected to come back
                // empty rather than missing or failing.
                Assert.Empty(client.GetAppProfile(@"DOMAIN\user", "en", Guid.NewGuid().ToString()).Tables["Profile"].Rows);
                client.Close();
            });
        }

        [Fact]
        public void StoredImageComesBack()
        {
            UI.Run(() =>
            {
                // The 70000 bytes follow i * 7 wrapped to a byte, so i = 37 gives 259, stored as
                // 3, and a truncated or reordered round trip shows up as a mismatch.
                byte[] image = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray();
                DataServicesClient client = new DataServicesClient();
                client.StoreImage("1234.jpg", image);
                Assert.Equal(image, client.GetImage("1234.jpg"));
                client.Close();
            });
        }

        [Fact]
        public void SettingsReadServiceConfig()
        {
            UI.Run(() =>
            {
                // The settings file is read from the test output folder.
                Settings settings = new Settings(AppDomain.CurrentDomain.BaseDirectory + "service.config");
                Assert.Equal("http://127.0.0.1:8733/DataServices", settings.GetString("SyncWith"));
                // An unknown key yields an empty string, not null or an exception.
                Assert.Equal(string.Empty, settings.GetString("No Such Key"));
                Assert.False(settings.GetBool("Track User"));
                // A settings file that does not exist still gives false instead of throwing.
                Assert.False(new Settings("/no/such/settings.config").GetBool("Track User"));
            });
        }
    }
}
