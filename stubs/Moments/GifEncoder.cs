// Replacement for the Moments GIF encoder: collects the frames with their delays and hands them on
// to SixLabors.ImageSharp 2.1.13, which quantizes them and writes the animated GIF.
using System;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing.Processors.Quantization;
using UnityEngine;

namespace Moments.Encoder
{
    /// <summary>One frame: Width x Height pixels, rows bottom-up as Unity stores them.</summary>
    public class GifFrame
    {
        public int Width;
        public int Height;
        public Color32[] Data;
    }

    public class GifEncoder
    {
        readonly int Repeat;
        readonly int Quality;
        int Delay;
        string File;
        Image<Rgba32> Gif;

        /// <summary>repeat: 0 loops forever, below 0 plays once; quality 1 to 100 sets the palette size (100 gives 256 colours).</summary>
        public GifEncoder(int repeat, int quality)
        {
            Repeat = repeat;
            Quality = Math.Clamp(quality, 1, 100);
        }

        /// <summary>Delay of the frames added from now on, in ms.</summary>
        public void SetDelay(int ms) { Delay = ms; }

        public void Start(string file) { File = file; }

        public void AddFrame(GifFrame frame)
        {
            var px = new Rgba32[frame.Width * frame.Height];
            for (int y = 0; y < frame.Height; y++)
                for (int x = 0; x < frame.Width; x++)
                {
                    Color32 c = frame.Data[(frame.Height - 1 - y) * frame.Width + x];
                    px[y * frame.Width + x] = new Rgba32(c.r, c.g, c.b, c.a);
                }
            ImageFrame<Rgba32> added;
            using (Image<Rgba32> img = Image.LoadPixelData(px, frame.Width, frame.Height))
            {
                if (Gif == null)
                {
                    Gif = img.Clone();
                    added = Gif.Frames.RootFrame;
                }
                else added = Gif.Frames.AddFrame(img.Frames.RootFrame);
            }
            added.Metadata.GetGifMetadata().FrameDelay = Delay / 10;
        }

        /// <summary>Writes the GIF to the file given to Start.</summary>
        public void Finish()
        {
            if (Gif == null) return;
            Gif.Metadata.GetGifMetadata().RepeatCount = (ushort)(Repeat < 0 ? 1 : Repeat);
            var quantizer = new OctreeQuantizer(new QuantizerOptions { MaxColors = Math.Max(2, 256 * Quality / 100) });
            Gif.SaveAsGif(File, new SixLabors.ImageSharp.Formats.Gif.GifEncoder { Quantizer = quantizer });
            Gif.Dispose();
            Gif = null;
        }
    }
}
