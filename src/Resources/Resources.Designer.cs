namespace ValriTia.WindowsMobile.UI.Resources {
    /// <summary>
    ///   Een sterk getypeerde resourceklasse voor het opzoeken van gelokaliseerde tekenreeksen, enz.
    /// </summary>
    // Deze klasse is automatisch gegenereerd door de StronglyTypedResourceBuilder
    // -klasse via een tool zoals ResGen of Visual Studio.
    // Als u een lid wilt toevoegen of verwijderen, bewerkt u het .ResX-bestand en vervolgens
    // opnieuw uitvoeren ResGen met de /str-optie, of u uw VS-project generate opnieuw kunt opbouwen.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourneert de in de cache opgeslagen ResourceManager-instantie die deze klasse gebruikt.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ValriTia.WindowsMobile.UI.Resources.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overschrijft de huidige CurrentUICulture-eigenschap van de thread voor alle
        ///   resourceopzoekingen met behulp van deze sterk getypeerde resourceklasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ValriTia.
        /// </summary>
        internal static string app_title {
            get {
                return ResourceManager.GetString("app_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duitsland valritia.
        /// </summary>
        internal static string valritiaduitsland_label {
            get {
                return ResourceManager.GetString("valritiaduitsland_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Europa valritia.
        /// </summary>
        internal static string valritiaeuropa_label {
            get {
                return ResourceManager.GetString("valritiaeuropa_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scandinavië valritia.
        /// </summary>
        internal static string valritiascandinavie_label {
            get {
                return ResourceManager.GetString("valritiascandinavie_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disclaimer.
        /// </summary>
        internal static string disclaimer_menu_text {
            get {
                return ResourceManager.GetString("disclaimer_menu_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Afsluiten.
        /// </summary>
        internal static string exit_menu_text {
            get {
                return ResourceManager.GetString("exit_menu_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Taal.
        /// </summary>
        internal static string language_text {
            get {
                return ResourceManager.GetString("language_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geen verbinding.
        /// </summary>
        internal static string networkfailure {
            get {
                return ResourceManager.GetString("networkfailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selecteer pagina.
        /// </summary>
        internal static string page_select_text {
            get {
                return ResourceManager.GetString("page_select_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overige.
        /// </summary>
        internal static string pages_menu_text {
            get {
                return ResourceManager.GetString("pages_menu_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update...
        /// </summary>
        internal static string please_wait {
            get {
                return ResourceManager.GetString("please_wait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Europa regen radar.
        /// </summary>
        internal static string radar_europe_text {
            get {
                return ResourceManager.GetString("radar_europe_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nederland regen radar.
        /// </summary>
        internal static string radar_local_text {
            get {
                return ResourceManager.GetString("radar_local_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ValritiaNationaalNL.
        /// </summary>
        internal static string radar_local_type {
            get {
                return ResourceManager.GetString("radar_local_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duitsland satelliet.
        /// </summary>
        internal static string satellietduitsland_label {
            get {
                return ResourceManager.GetString("satellietduitsland_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Europa satelliet.
        /// </summary>
        internal static string satellieteuropa_label {
            get {
                return ResourceManager.GetString("satellieteuropa_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Europa satelliet.
        /// </summary>
        internal static string satellite_europe_text {
            get {
                return ResourceManager.GetString("satellite_europe_text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nederland satelliet.
        /// </summary>
        internal static string satellite_local_text {
            get {
                return ResourceManager.GetString("satellite_local_text", resourceCulture);
            }
        }
    }
}
