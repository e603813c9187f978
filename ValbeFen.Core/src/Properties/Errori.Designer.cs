// Error texts (no entries yet: only the culture is set, by Istanze.SetupLingua).
// Accessor of Errori.resx (neutral culture), written in the form the resource generator gives.
// Manifest name: ValbeFen.Errori.resources (LogicalName in ValbeFen.Core.csproj).
namespace ValbeFen {
    using System;
    using System.Globalization;
    using System.Resources;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Errori {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Errori() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager(ValbeFen.Properties.NomiRisorse.Errori, typeof(Errori).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
