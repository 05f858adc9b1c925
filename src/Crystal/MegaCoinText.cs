/*
 * Shows five times the coin multiplier as a gain, e.g. +10 when Mult is 2.
 */
namespace Crystal
{
    public class MegaCoinText : Text3d
    {
        private void Awake ()
        {
            Set ("+" + 5 * Coins.Mult);
        }
    }
}
