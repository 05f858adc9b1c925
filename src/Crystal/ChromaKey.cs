/*
 * Turns every pixel matching the Key color into fully transparent black in each listed texture,
 * then writes each result as a PNG named after its source texture under Dir, relative to the
 * working directory.
 */
namespace Crystal {
  using UnityEngine;
  using System.IO;

  public class ChromaKey : MonoBehaviour {
    [SerializeField] private Texture2D[] Textures;
    [SerializeField] private Color32 Key = new Color32(0, 177, 64, 255);
    private Color32 Alpha = new Color32(0, 0, 0, 0);
    [SerializeField] private string Dir = "Assets/CrystalFramework/Capture/Thumbnail/Thumbs/";
    public void Activate() {
      // Any exception ends the whole batch; textures after the failing one are skipped and the
      // error is logged.
      try {
        LogWrap log = new LogWrap(LogCat.Crystal);
        log.AppendLine("Editing chroma keys");
        for (int i = 0; i < Textures.Length; i++) {
          Texture2D tex = Textures[i];
          Color32[] pix = tex.GetPixels32();
          int cnt = 0;

          for (int j = 0; j < pix.Length; j++) {
            Color32 c = pix[j];
            // Alpha is ignored, so any pixel with an exact RGB match is replaced.
            if (c.r == Key.r && c.g == Key.g && c.b == Key.b) {
              pix[j] = Alpha;
              cnt++;
            }
          }

          Texture2D newTex = new Texture2D(tex.width, tex.height, TextureFormat.ARGB32, false);
          newTex.SetPixels32(pix);
          newTex.Apply();

          var dirPath = Path.Combine(Directory.GetCurrentDirectory(), Dir);
          Directory.CreateDirectory(dirPath);
          string fname = tex.name + ".png";
          string path = Path.Combine(dirPath, fname);
          string res = Util.WriteBinaryFile(newTex.EncodeToPNG(), path);
          if (res != null) {
            log.AppendLineFormat(" Replaced {0} pixels, wrote file to {1}", cnt, path);
          }

          // The temporary texture is destroyed on each pass so copies do not pile up.
          DestroyImmediate(newTex);
        }
        log.Output();
      }
      catch (System.Exception e) {
        LogWrap.LogError(e.ToString());
      }
    }

  }
}
