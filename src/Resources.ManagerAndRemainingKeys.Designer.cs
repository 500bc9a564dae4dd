namespace Agilent.MassSpectrometry.DataAnalysis {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.MassSpectrometry.DataAnalysis.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        internal static string A_number {
            get {
                return ResourceManager.GetString("A_number", resourceCulture);
            }
        }
        
        internal static string AcquisitionMetada_Method_Not_Impl {
            get {
                return ResourceManager.GetString("AcquisitionMetada_Method_Not_Impl", resourceCulture);
            }
        }
        
        internal static string AcquisitionMetadata_Arrays_Must_Have_Equal_Lengths {
            get {
                return ResourceManager.GetString("AcquisitionMetadata_Arrays_Must_Have_Equal_Lengths", resourceCulture);
            }
        }
        
        internal static string AcquisitionMetadata_Invalid_Data_Unit {
            get {
                return ResourceManager.GetString("AcquisitionMetadata_Invalid_Data_Unit", resourceCulture);
            }
        }
        
        internal static string AcquisitionMetadata_Invalid_Delay_Time {
            get {
                return ResourceManager.GetString("AcquisitionMetadata_Invalid_Delay_Time", resourceCulture);
            }
        }
        
        internal static string AcquisitionMetadata_Invalid_Index {
            get {
                return ResourceManager.GetString("AcquisitionMetadata_Invalid_Index", resourceCulture);
            }
        }
        
        internal static string AcquisitionMetadata_No_Conv_Nanoseconds {
            get {
                return ResourceManager.GetString("AcquisitionMetadata_No_Conv_Nanoseconds", resourceCulture);
            }
        }
        
        internal static string AcquisitionMetadata_Point_Count_Exceeds_Array {
            get {
                return ResourceManager.GetString("AcquisitionMetadata_Point_Count_Exceeds_Array", resourceCulture);
            }
        }
        
        internal static string AcquisitionMetadata_Unit_Conversion_Not_Supported {
            get {
                return ResourceManager.GetString("AcquisitionMetadata_Unit_Conversion_Not_Supported", resourceCulture);
            }
        }
        
        internal static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        internal static string AddCount {
            get {
                return ResourceManager.GetString("AddCount", resourceCulture);
            }
        }
        
        internal static string AddLong {
            get {
                return ResourceManager.GetString("AddLong", resourceCulture);
            }
        }
        
        internal static string AddLongCount {
            get {
                return ResourceManager.GetString("AddLongCount", resourceCulture);
            }
        }
        
        internal static string AvgMass_Exception {
            get {
                return ResourceManager.GetString("AvgMass_Exception", resourceCulture);
            }
        }
        
        internal static string BackgroundIndicator {
            get {
                return ResourceManager.GetString("BackgroundIndicator", resourceCulture);
            }
        }
        
        internal static string BasePeakAbbrev {
            get {
                return ResourceManager.GetString("BasePeakAbbrev", resourceCulture);
            }
        }
        
        internal static string Bioconfirm_ResultAttribute_PrecursorMZ_D {
            get {
                return ResourceManager.GetString("Bioconfirm_ResultAttribute_PrecursorMZ_D", resourceCulture);
            }
        }
        
        internal static string CalibrationEquation_Exception {
            get {
                return ResourceManager.GetString("CalibrationEquation_Exception", resourceCulture);
            }
        }
        
        internal static string CalibrationEquation_Exception_1 {
            get {
                return ResourceManager.GetString("CalibrationEquation_Exception_1", resourceCulture);
            }
        }
        
        internal static string CalibrationParameters_Must_Have_Two_Coefficient {
            get {
                return ResourceManager.GetString("CalibrationParameters_Must_Have_Two_Coefficient", resourceCulture);
            }
        }
        
        internal static string Calibration_Must_Have_One_Step {
            get {
                return ResourceManager.GetString("Calibration_Must_Have_One_Step", resourceCulture);
            }
        }
        
        internal static string ChromExtractionMode {
            get {
                return ResourceManager.GetString("ChromExtractionMode", resourceCulture);
            }
        }
        
        internal static string allSign {
            get {
                return ResourceManager.GetString("allSign", resourceCulture);
            }
        }
        
        internal static string and {
            get {
                return ResourceManager.GetString("and", resourceCulture);
            }
        }
        
        internal static string anySign {
            get {
                return ResourceManager.GetString("anySign", resourceCulture);
            }
        }
    }
}
