using System.Collections.Generic;
using EldaNia.Code;

namespace EldaNia.Forms
{
    /// <summary>
    /// Bitmap纹理比较器
    /// </summary>
    public class BitmapTextureCompare : IEqualityComparer<BitmapTexture>
    {
        /// <summary>
        /// 实现接口的比较方法
        /// </summary>
        /// <param name="x">第一个对象</param>
        /// <param name="y">第二个对象</param>
        public bool Equals(BitmapTexture x, BitmapTexture y)
        {
            // Two textures count as equal when their file names match, whatever their other
            // properties are.
            return x.FileName == y.FileName;
        }

        /// <summary>
        /// 接口规定的方法为获取对象的hash值
        /// </summary>
        public int GetHashCode(BitmapTexture obj)
        {
            // This must hash the same field that Equals compares, so that equal textures land in
            // the same hash bucket.
            return obj.FileName.GetHashCode();
        }
    }
}
