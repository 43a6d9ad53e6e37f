// Stand-in for IDSCUReader.IDSCUData, the scenario reader/writer of the outside IDSCU program
// (consumptive-use model), used by SWAP_Project.CreateIDSCUDatasets. It keeps the scenario that
// call builds (modeling areas, their soil types, crops per year with acres, weather-station
// weights) and SaveScenario writes it as plain text, not in IDSCU's own .cmn format.
using System.Collections.Generic;
using System.IO;

namespace IDSCUReader
{
    public class IDSCUData
    {
        class ModelingArea
        {
            public string name;
            public int value;
            public List<string> soilTypes = new List<string>();
            public List<string> crops = new List<string>();          // "year crop soil acres"
            public SortedDictionary<string, float> stationWeights = new SortedDictionary<string, float>();
        }

        List<ModelingArea> areas = new List<ModelingArea>();

        ModelingArea Find(string name)
        {
            return areas.Find(delegate(ModelingArea a) { return a.name == name; });
        }

        public void DeleteAllModelingAreas()
        {
            areas.Clear();
        }

        public void AddModelingArea(string name, int value)
        {
            ModelingArea a = new ModelingArea();
            a.name = name;
            a.value = value;
            areas.Add(a);
        }

        /// <summary>
        /// Adds a soil type to the area and returns its name.
        /// </summary>
        public string AddSoilType(string modelingArea, int value)
        {
            ModelingArea a = Find(modelingArea);
            string soilName = modelingArea + " soil " + (a.soilTypes.Count + 1);
            a.soilTypes.Add(soilName + " " + value);
            return soilName;
        }

        public void AddCropToModelingArea(string modelingArea, string crop, string soilTypeName, int year, float acres)
        {
            Find(modelingArea).crops.Add(year + " " + crop + " " + soilTypeName + " " + acres);
        }

        /// <summary>
        /// False when the area is unknown or no station is named.
        /// </summary>
        public bool AssignWeightToStation(string modelingArea, string station, float weight)
        {
            ModelingArea a = Find(modelingArea);
            if (a == null || string.IsNullOrEmpty(station))
                return false;
            a.stationWeights[station] = weight;
            return true;
        }

        public void SaveScenario(string path)
        {
            using (StreamWriter sw = new StreamWriter(path))
            {
                foreach (ModelingArea a in areas)
                {
                    sw.WriteLine("Modeling area: " + a.name + " " + a.value);
                    foreach (string s in a.soilTypes)
                        sw.WriteLine("  Soil: " + s);
                    foreach (string c in a.crops)
                        sw.WriteLine("  Crop: " + c);
                    foreach (KeyValuePair<string, float> w in a.stationWeights)
                        sw.WriteLine("  Station: " + w.Key + " " + w.Value);
                }
            }
        }
    }
}
