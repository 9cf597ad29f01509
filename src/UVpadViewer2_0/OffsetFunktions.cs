using System;
using System.Windows.Forms.DataVisualization.Charting;

namespace UVpadViewer2_0
{
    /// <summary>
    /// Shifts chart series along X. Every offset is applied to a zero-based, evenly stepped axis,
    /// so offsets replace each other instead of adding up.
    /// </summary>
    class OffsetFunktions
    {
        //Action, to call after changing the offset
        public Action newOffset;
        

        public void setOffset(double offset, Series s)
        {
			// Resets X first, so the new offset replaces any earlier one; e.g. step 2 and offset 5
			// give 5, 7, 9.
			deleteOffset(s);
            foreach (DataPoint d in s.Points)
            {
                d.XValue = d.XValue + offset;
                
            }
            // Tag holds the current offset; it is 0 after a reset.
            s.Tag = offset;

        }
        
        public void setOffset(double offset, Series[] ls)
        {
            foreach (Series s in ls)
            {
                this.setOffset(offset, s);
                
            }
        }
		//sets the spectrum's middle to mid
		//which defines the maximum
		//returns the offset
        public double setOffsetMiddle(Series[] ls, double mid)
        {
			double offset = 0;
            if (ls.Length == 0 || ls[0].Points.Count == 0)
            {
				//Keine Daten!
                return 0;
            }
            // The peak comes from the first series only. Its X is read after that series is reset,
            // so the offset is measured from the zero-based axis that setOffset adds it to.
            deleteOffset(ls[0]);
            DataPoint max = new DataPoint(ls[0].Points.FindMaxByValue("Y").XValue,ls[0].Points.FindMaxByValue("Y").YValues);
            foreach (Series s in ls)
            {
                if (s.Points.Count > 0)
                {
					offset = mid - max.XValue;
					this.setOffset(offset, s);
                }

            }

            if (newOffset != null)
            {
                newOffset();
            }
			return offset;
        }

        public void deleteOffset(Series[] ls)
        {
            foreach (Series s in ls)
            {
                if (s.Points.Count > 0)
                {
                    // The step is taken from the first two points only; with a single point it is
                    // 0, so that point ends at 0.
                    double increment = s.Points.Count > 1 ? s.Points[1].XValue - s.Points[0].XValue : 0;
                    s.Points[0].XValue = 0;
                    for (int i = 1; i < s.Points.Count; i++)
                    {
                        s.Points[i].XValue = s.Points[i - 1].XValue + increment;
                    }
                    s.Tag = 0;
                } 
			}
            if (newOffset != null)
            {
                newOffset();
            }

        }


        public void deleteOffset(Series s)
        {
            if (s.Points.Count > 0)
            {
                double increment = s.Points.Count > 1 ? s.Points[1].XValue - s.Points[0].XValue : 0;
                s.Points[0].XValue = 0;
                for (int i = 1; i < s.Points.Count; i++)
                {
                    s.Points[i].XValue = s.Points[i - 1].XValue + increment;
                }
                s.Tag = 0;
            } 
        }
    }
}
