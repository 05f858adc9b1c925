// Replacement for the Moments GIF encoder: hands on to SixLabors.ImageSharp. Filled by issue 3.
using System;
using UnityEngine;

namespace Moments.Encoder
{
    public class GifFrame
    {
        public int Width;
        public int Height;
        public Color32[] Data;
    }

    public class GifEncoder
    {
        public GifEncoder(int repeat, int quality) { }
        public void SetDelay(int ms) { throw new NotImplementedException("issue 3"); }
        public void Start(string file) { throw new NotImplementedException("issue 3"); }
        public void AddFrame(GifFrame frame) { throw new NotImplementedException("issue 3"); }
        public void Finish() { throw new NotImplementedException("issue 3"); }
    }
}
