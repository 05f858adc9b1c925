using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
    /// <summary>
    /// Attach this to a canvas with a \link UnityEngine.UI.Text\endlink component to try out the demo
    /// </summary>
    public class XInputDemo : XInputMono
    {
        Text TxtOutput;
        float AccumPctAvg;
        float AccumPxlAvg;
        float AccumScaledDelta;
        float AccumRawDelta;

        StringBuilder Output = new StringBuilder(1000);
        string PxlAcc = "F0";
        string PctAcc = "F3";

        protected override void Awake()
        {
            base.Awake();
            TxtOutput = GetComponent<Text>();
        }

        /// <summary>
        /// base.Update must run first so the XInput values read below belong to the current frame.
        /// </summary>
        protected override void Update()
        {
            // Should call this to update XInput variables
            base.Update();


            // The four totals add one sample per frame and keep growing until ResetData zeroes
            // them.
            AccumPctAvg += GetDeltaPctAvgMag();
            AccumPxlAvg += GetDeltaPxlAvgMag();
            AccumScaledDelta += GetDeltaScaledAvg().magnitude;
            AccumRawDelta += GetDeltaRaw();


            // The builder is cleared and reused each frame, so the text is rebuilt in place
            // instead of a new one being made every frame.
            Output.Length = 0;
            Output.AppendLine("Time elapsed " + Time.time);
            Output.AppendFormat("Screen resolution {0}x{1}, DPI {2}\n", Screen.width, Screen.height, Screen.dpi);
            Output.AppendLine("Positions in pixels: " + ListToString(XInput.GetHeldPositionsPxl(), PxlAcc));
            Output.AppendLine("Positions in screen percent: " + ListToString(XInput.GetHeldPositionsPct(), PctAcc));
            // This line uses the three-decimal format even though it shows pixels.
            Output.AppendLine("Pixel velocity = " + GetDeltaPxlAvgMag().ToString(PctAcc));
            Output.AppendLine("Normalised velocity = " + GetDeltaPctAvgMag().ToString(PctAcc));

            // More data on current screen traversal
            Output.AppendLine();
            Output.AppendLine("Accumulated screen traversal:");
            Output.AppendLine("  In Pct (XInput) = " + AccumPctAvg.ToString(PctAcc));
            Output.AppendLine("  In Pxl (XInput) = " + AccumPxlAvg.ToString(PctAcc));
            Output.AppendLine("  In Pct (Time-scaled delta) = " + AccumScaledDelta.ToString(PctAcc));
            Output.AppendLine("  In Pct (Raw delta) = " + AccumRawDelta.ToString(PctAcc));
            TxtOutput.text = Output.ToString();
        }

        /// <summary>
        /// Hooked up to a button
        /// </summary>
        public void ResetData()
        {
            AccumRawDelta = 0;
            AccumScaledDelta = 0;
            AccumPctAvg = 0;
            AccumPxlAvg = 0;
        }

        /// <summary>
        /// It turns each vector into a string with the given format and joins them with commas. An
        /// empty list gives an empty string.
        /// </summary>
        string ListToString(List<Vector2> vectors, string accuracy)
        {
            return string.Join(", ", System.Array.ConvertAll(vectors.ToArray(), x => x.ToString(accuracy)));
        }

        /// <summary>
        /// This is the raw delta values unity gives us - not really usable
        /// </summary>
        /// <returns></returns>
        float GetDeltaRaw()
        {
            float rawDelta = 0;
            if (XInput.IsTouch())
            {
                // The total is divided by touchCount, which includes touches with zero deltaTime
                // that added nothing, so those touches pull the average down.
                if (Input.touchCount > 0)
                {
                    foreach (Touch touch in Input.touches)
                    {
                        if (touch.deltaTime != 0)
                            rawDelta += XInput.ToScreenPct(touch.deltaPosition).magnitude;
                    }
                    rawDelta = Input.touchCount != 0 ? rawDelta / Input.touchCount : 0;
                }
            }
            else
            {
                // With a mouse this is the axis value, which is not converted to screen percent
                // the way the touch path is.
                rawDelta = new Vector2(Input.GetAxis(XInput.MouseX), Input.GetAxis(XInput.MouseY)).magnitude;
            }
               
            return rawDelta;
        }

        /// <summary>
        /// Gets the delta values and scales them to deltatime
        /// </summary>
        /// <returns></returns>
        List<Vector2> GetDeltaScaled()
        {
            List<Vector2> delta = new List<Vector2>();
            if (XInput.IsTouch())
            {
                foreach (Touch touch in Input.touches)    // there may not be a Time.deltaTime at all when using Input.touches
                {
                    // Each touch delta is rescaled from the touch's own interval to the frame's
                    // interval; for example, 10 px over 0.02 s in a 0.01 s frame counts as 5 px.
                    // Touches with zero deltaTime are skipped to avoid dividing by zero.
                    if (touch.deltaTime != 0)
                        delta.Add(XInput.ToScreenPct(touch.deltaPosition * Time.deltaTime / touch.deltaTime));
                }
            }
            else
            {
                // The mouse path adds exactly one entry and does no time scaling.
                delta.Add(new Vector2(Input.GetAxis(XInput.MouseX), Input.GetAxis(XInput.MouseY)));
            }
            return delta;
        }

        /// <summary>
        /// Gets the delta values and scales them to deltatime
        /// </summary>
        /// <returns>Average as a screen percent</returns>
        Vector2 GetDeltaScaledAvg()
        {
            // With touch input and no moving touches, the list is empty, and the result then
            // depends on how Util.GetAvg handles an empty list.
            return Util.GetAvg(GetDeltaScaled());
        }

    }
}
