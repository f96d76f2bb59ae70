/*
 * Mutable three-float vector that converts to and from the text form {x,y,z}.
 */
using System;

namespace EldaNia.ExportClass {
    public class Vector3 {
        private float _x;
        private float _y;
        private float _z;

        public float X {
            get => _x;
            set => _x = value;
        }

        public float Y {
            get => _y;
            set => _y = value;
        }

        public float Z {
            get => _z;
            set => _z = value;
        }
        public Vector3(float x, float y, float z) {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3() {

        }

        /// <summary>
        /// Parse removes every brace and splits on commas, returning null unless exactly three
        /// parts remain. For example, "{1,2,3}" gives (1, 2, 3) and "{1,2}" gives null;
        /// Convert.ToSingle throws when a part is not a number.
        /// </summary>
        public static Vector3 Parse(string text) {
            var parts = text.Replace("{", "").Replace("}", "").Split(',');
            if (parts.Length == 3) {
                return new Vector3(Convert.ToSingle(parts[0]), Convert.ToSingle(parts[1]), Convert.ToSingle(parts[2]));
            }
            return null;
        }
        public override string ToString() {
            return "{" + X.ToString() +"," + Y.ToString() + "," + Z.ToString() + "}";
        }
    }

}
