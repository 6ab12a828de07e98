// Stand-in for DevExpress XtraMap (MapControl, its layers and the OpenStreetMap provider): own code, only the members the project uses.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Suites.Viewers;

namespace DevExpress.XtraMap
{
    public class GeoPoint
    {
        public GeoPoint(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public abstract class MapDataProviderBase
    {
    }

    // No tiles are fetched (no network): the provider only names itself on the map.
    public class OpenStreetMapDataProvider : MapDataProviderBase
    {
    }

    public abstract class LayerBase
    {
        public string Name { get; set; }
    }

    public class ImageTilesLayer : LayerBase
    {
        public MapDataProviderBase DataProvider { get; set; }
    }

    public class InformationLayer : LayerBase
    {
        public MapDataProviderBase DataProvider { get; set; }
    }

    public class LayerCollection : Collection<LayerBase>
    {
        internal MapControl Owner;

        protected override void InsertItem(int index, LayerBase item)
        {
            base.InsertItem(index, item);
            Owner.ShowState();
        }
    }

    //====================================================================================
    // A plain panel listing the map's layers, centre and zoom.
    //====================================================================================
    public class MapControl : UserControl, ISupportInitialize
    {
        private readonly TextBox m_Pane;
        private GeoPoint m_Center = new GeoPoint(0, 0);
        private double m_Zoom = 1;

        public MapControl()
        {
            m_Pane = TextPane.Add(this);
            Layers = new LayerCollection { Owner = this };
            ShowState();
        }

        public LayerCollection Layers { get; }

        public GeoPoint CenterPoint
        {
            get { return m_Center; }
            set { m_Center = value; ShowState(); }
        }

        public double ZoomLevel
        {
            get { return m_Zoom; }
            // Any value is kept in this stub, while XtraMap keeps ZoomLevel within the control's
            // minimum and maximum zoom levels.
            set { m_Zoom = value; ShowState(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ShowState();
        }

        internal void ShowState()
        {
            StringBuilder text = new StringBuilder("Map (no tiles are shown offline)\r\n");
            text.AppendFormat("Centre {0}, {1}  Zoom {2}\r\n", m_Center.Latitude, m_Center.Longitude, m_Zoom);
            foreach (LayerBase layer in Layers)
            {
                MapDataProviderBase provider = (layer as ImageTilesLayer)?.DataProvider ?? (layer as InformationLayer)?.DataProvider;
                text.AppendFormat("Layer {0} ({1}){2}\r\n", layer.Name, layer.GetType().Name,
                    provider == null ? "" : ", data from " + provider.GetType().Name);
            }
            m_Pane.Text = text.ToString();
        }
    }
}
