/*
 * Tests the crop editor's work against a real, shown form. Each test resets the static
 * SWAP_Project.self, builds and shows a fresh SWAPForm, and creates an empty temporary .mdb file;
 * TearDown closes the form and deletes the file. Demands are added by clicking the form's Demand
 * tool button, so the project must be replaced before the form is built and before any demand
 * exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using IDS;
using NUnit.Framework;
using SWAP_NG.Data;
using SWAP_NG.Editors;

namespace SWAP_NG.Access
{
    /// <summary>
    /// The crop editor's jobs: crops kept in an Access crop database (Crop_DB_OLEDB, as a project
    /// names it) and crop names changed in the demands. Needs a display (xvfb-run).
    /// </summary>
    [TestFixture]
    public class CropDBTest
    {
        SWAPForm form;
        string path;

        [SetUp]
        public void SetUp()
        {
            // SWAP_Project.self is shared static state, and replacing it first keeps nodes and
            // crops from an earlier test out of this one.
            SWAP_Project.self = new SWAP_Project();
            form = new SWAPForm();
            form.Show();
            path = Path.Combine(Path.GetTempPath(), "SWAP_Crops_" + Guid.NewGuid().ToString("N") + ".mdb");
            // Only an empty file is made here; the tables are created by CreateTables in the test
            // that needs them.
            File.Create(path).Close();
        }

        [TearDown]
        public void TearDown()
        {
            form.Close();
            File.Delete(path);
        }

        DemandData AddDemand(string crop)
        {
            // The click adds the node through the form, and the next lines take the last entry of
            // NodeList to be that new demand.
            foreach (ToolStripItem item in form.toolStrip.Items)
                if (item.Text == "Demand")
                    item.PerformClick();
            List<NodeContainer.Node> nodes = SWAP_Project.self.NodeList;
            DemandData dd = (DemandData)nodes[nodes.Count - 1].NodeData;
            dd.SetInitialPeriod(2007, 2007);
            dd.AddCrop(crop, 10, false);
            return dd;
        }

        [Test]
        public void CropsStoredAndLoaded()
        {
            // The Type element names the concrete class, so ICropDB.Make builds a Crop_DB_OLEDB
            // that opens the temporary file given as DBName.
            string xml = "<ICrop_DB><Type>SWAP_NG.Data.Crop_DB_OLEDB</Type><Crop_DB><DBName>" + path + "</DBName></Crop_DB></ICrop_DB>";
            ICropDB db = ICropDB.Make(new IDSXmlNav(new MemoryStream(Encoding.UTF8.GetBytes(xml))));
            db.CreateTables();
            AddDemand("Corn");
            CropData crops = SWAP_Project.self.cropData;
            crops.cropList.Add(new CropData.CropItem("Alfalfa", 0.5f, 5f, 30, 50f));
            // Corn is only named in the demand, so AddCropList brings it into the crop list,
            // giving Alfalfa then Corn.
            crops.AddCropList(SWAP_Project.self.GetCropNamesInDemands());
            crops.StoreCrops(db);

            CropData loaded = new CropData();
            loaded.UpdateCrops(db);
            Assert.AreEqual(new List<string> { "Alfalfa", "Corn" }, loaded.GetCropNames());
            // Index 0 is Alfalfa, the first name in the order asserted above.
            CropData.CropItem alfalfa = loaded.cropList[0];
            Assert.AreEqual(0.5f, alfalfa.initdepth);
            Assert.AreEqual(5f, alfalfa.maxdepth);
            Assert.AreEqual(30, alfalfa.fullcover);
            Assert.AreEqual(50f, alfalfa.mad);
        }

        [Test]
        public void CropNameChangeRenamesDemandsAndCropList()
        {
            DemandData a = AddDemand("alf");
            DemandData b = AddDemand("Corn");
            SWAP_Project.self.cropData.AddCropList(new List<string> { "alf", "Corn" });
            CropNameChange changes = new CropNameChange(SWAP_Project.self.GetCropNamesInDemands(), SWAP_Project.self.cropData.GetCropNames());
            // Only the row of "alf" in oldNames gets a new name in column 0, so Corn's row keeps
            // its name.
            changes.SetValue(changes.oldNames.IndexOf("alf"), 0, "Alfalfa");

            // The rename has to reach both the demands' fields and the project's crop list, and
            // the three asserts check each of them.
            form.RenameCrops(changes);
            Assert.AreEqual("Alfalfa", a.fieldList[0].cropType);
            Assert.AreEqual("Corn", b.fieldList[0].cropType);
            Assert.AreEqual(new List<string> { "Alfalfa", "Corn" }, SWAP_Project.self.cropData.GetCropNames());
        }
    }
}
