/*
 * Two lists, for measurements and for reference measurements, each preallocated for fifty entries.
 */
using System.Collections.Generic;

namespace UVViewer2_2;

public class MeasumentDataLists
{
  public List<MeasumentData> mD_UvPad = new List<MeasumentData>(50);
  public List<MeasumentData> mD_RefMeas = new List<MeasumentData>(50);
  public MeasumentData[] mDHoldSelected;
}
