// Stand-in for the Mapbox SDK (Mapbox.Utils, Mapbox.Unity.Utilities, Mapbox.Unity.Map): a map with
// a centre, a zoom and an imagery style that places latitudes and longitudes in the world by Web
// Mercator. It draws no tiles; the screen shows its centre, zoom and style.
using System;
using System.Globalization;
using Mapbox.Utils;
using UnityEngine;

namespace Mapbox.Utils
{
    public struct Vector2d
    {
        public double x, y;

        public Vector2d(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double this[int index] => index == 0 ? x : index == 1 ? y : throw new IndexOutOfRangeException();

        public void Set(double newX, double newY)
        {
            x = newX;
            y = newY;
        }
    }
}

namespace Mapbox.Unity.Utilities
{
    [AttributeUsage(AttributeTargets.Field)]
    public class GeocodeAttribute : Attribute { }

    public static class Conversions
    {
        /// <summary>"lat, lon" into x = lat, y = lon.</summary>
        public static Vector2d StringToLatLon(string s)
        {
            var parts = s.Split(',');
            return new Vector2d(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
        }
    }
}

namespace Mapbox.Unity.Map
{
    public class AbstractMap : MonoBehaviour
    {
        public float Zoom { get; private set; }
        public float InitialZoom { get; set; }
        public Vector2d CenterLatitudeLongitude { get; private set; }
        public ImageryLayer ImageLayer { get; } = new ImageryLayer();

        public void SetZoom(float zoom) => Zoom = zoom;
        public void SetCenterLatitudeLongitude(Vector2d latLon) => CenterLatitudeLongitude = latLon;
        public void UpdateMap() { }
        public void UpdateMap(Vector2d latLon) => CenterLatitudeLongitude = latLon;

        /// <summary>Web Mercator position relative to the centre, a 256-unit world at zoom 0, twice as far per zoom level.</summary>
        public Vector3 GeoToWorldPosition(Vector2d latitudeLongitude, bool queryHeight = true)
        {
            var size = 256 * Math.Pow(2, Zoom);
            return new Vector3((float)((latitudeLongitude.y - CenterLatitudeLongitude.y) / 360 * size), 0,
                (float)((Mercator(latitudeLongitude.x) - Mercator(CenterLatitudeLongitude.x)) / (2 * Math.PI) * size));
        }

        static double Mercator(double latitude) => Math.Log(Math.Tan(Math.PI / 4 + latitude * Math.PI / 360));

        internal override string Show() => FormattableString.Invariant(
            $"map centre {CenterLatitudeLongitude.x:0.#####}, {CenterLatitudeLongitude.y:0.#####} zoom {Zoom} style {ImageLayer.LayerSource}");
    }

    public class ImageryLayer
    {
        public string LayerSource { get; private set; }
        public void SetLayerSource(string source) => LayerSource = source;
    }
}
