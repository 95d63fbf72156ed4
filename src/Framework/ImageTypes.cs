namespace Valritia.WindowsMobile.Framework
{
    /// <summary>
    /// The image pages. A page's name is its key in the resource tables ("&lt;name lowercased&gt;_label")
    /// and on the image server.
    /// </summary>
    public enum ImageTypes
    {
        ValritiaNationaalNL,
        ValritiaDuitsland,
        ValritiaScandinavie,
        ValritiaEuropa,
        SatellietNederland,
        SatellietDuitsland,
        SatellietEuropa,
        RADAR_NL,
        RADAR_EU,
        RADAR_DE,
        RADAR_SCAN,
        SATELLIET_NL,
        SATELLIET_EU,
        SATELLIET_DE,
        LOCAL_AREA_1,
        LOCAL_AREA_2,
    }
}
