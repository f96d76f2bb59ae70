/*
 * Pairs a material ID with a triangle index array, storing the given array reference.
 */
namespace EldaNia.ExportClass {
    public class Poly {
        public int[] Triangle;
        public int MatID;

        public Poly(int matID, int[] triangle) {
            Triangle = triangle;
            MatID = matID;
        }
    }
}
