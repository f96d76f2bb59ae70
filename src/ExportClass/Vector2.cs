/*
 * Mutable two-float vector that converts to and from the text form {x,y}. Parse removes every
 * brace, splits on commas and returns null unless exactly two parts remain, so "{1.5,2}" gives
 * (1.5, 2) and "{1,2,3}" gives null.
 */
using System;

namespace EldaNia.ExportClass {
    public class Vector2 {
        private float _x;
        private float _y;
        public float X {
            get => _x;
            set => _x = value;
        }
        public float Y {
            get => _y;
            set => _y = value;
        }
        public Vector2(float x, float y) {
            X = x;
            Y = y;
        }

        public Vector2() {
          
        }

        public static Vector2 Parse(string text) {
            var parts = text.Replace("{", "").Replace("}", "").Split(',');
            if (parts.Length == 2) {
                // Convert.ToSingle throws when a part is not a number, rather than returning null.
                return new Vector2(Convert.ToSingle(parts[0]), Convert.ToSingle(parts[1]));
            } 
            
            return null;
        }

        public override string ToString() {
            return "{" + X.ToString() + "," + Y.ToString() + "}";
        }
    }
}
