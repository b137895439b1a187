/*
 * A plain record for one memory module's SPD entry: six descriptive strings and twelve integer
 * properties with X-prefixed names, filled from XML by MemorySPDDumpFile.
 */
namespace Norrano.ULightingEffects.Metadata.SPD
{

    /// <remarks> <see cref="MemorySPDInfo"/>A SPD Info </remarks>
    public class MemorySPDInfo 
    {
        public string Title {
            get;
            set;
        }
        public string Capacity {
            get;
            set;
        }
        public string Manufacture {
            get;
            set;
        }
        public string Type {
            get;
            set;
        }
        public string PartNumber {
            get;
            set;
        }
        public string SerialNumber {
            get;
            set;
        }
        /// <summary>
        /// Integer properties start at 0 and strings at null, since the class has no constructor
        /// that sets them.
        /// </summary>
        public int X140 {
            get;
            set;
        }
        public int X141 {
            get;
            set;
        }
        public int X1EF {
            get;
            set;
        }
        public int X161 {
            get;
            set;
        }
        public int X162 {
            get;
            set;
        }
        public int X168 {
            get;
            set;
        }
        public int XC8 {
            get;
            set;
        }
        public int XC9 {
            get;
            set;
        }
        public int XCA {
            get;
            set;
        }
        public int XCB {
            get;
            set;
        }
        public int X243 {
            get;
            set;
        }
        public int X244 {
            get;
            set;
        }

        /// <summary>
        /// Copies all eighteen properties, so a property added to the class must also be added here
        /// or clones will drop it. The class does not declare ICloneable, so this method is reached
        /// only through MemorySPDInfo itself.
        /// </summary>
        public object Clone() {
            return new MemorySPDInfo() { Title = this.Title,
                Capacity = this.Capacity,
                Manufacture = this.Manufacture,
                Type = this.Type, PartNumber = this.PartNumber,
                SerialNumber = this.SerialNumber,
                X140 = this.X140, X141 = this.X141, X1EF = this.X1EF,
                X161 = this.X161, X162 = this.X162, X168 = this.X168,
                XC8 = this.XC8, XC9 = this.XC9, XCA = this.XCA, XCB = this.XCB,
                X243 = this.X243, X244 = this.X244 };
        }

    }
}
