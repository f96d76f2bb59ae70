/*
 * Holds a camera's name, field of view, position and two rotation angles, and writes them to a
 * binary stream in a fixed order.
 */
using System.IO;

namespace EldaNia.ExportClass {
    public class Camera {
        private readonly string CameraName;
        private readonly float FieldOfView;
        private readonly float PosX;
        private readonly float PosY;
        private readonly float PosZ;
        private readonly float RotationX;
        private readonly float RotationY;

        public Camera(string camName, float fov, float x, float y, float z, float anglex, float angley) {
            CameraName = camName;
            FieldOfView = fov;
            PosX = x;
            PosY = y;
            PosZ = z;
            RotationX = anglex;
            RotationY = angley;
        }

        /// <summary>
        /// The layout is a length-prefixed string followed by six floats in field order, so a
        /// reader must read them back in exactly this sequence.
        /// </summary>
        public void WriteData(ref BinaryWriter w) {
            w.Write(CameraName);
            w.Write(FieldOfView);
            w.Write(PosX);
            w.Write(PosY);
            w.Write(PosZ);
            w.Write(RotationX);
            w.Write(RotationY);
        }
    }
}
