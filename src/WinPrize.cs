using UnityEngine;

public class WinPrize : IncentiveTimed
{
}
