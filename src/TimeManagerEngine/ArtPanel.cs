/*
 * Shows a gallery of sketches one at a time: enabling the panel always reopens the first sketch,
 * and the arrow buttons close the current sketch and open its neighbour. CurrentSketch is the only
 * state and always points at the open sketch.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ArtPanel : wqWindowCustomClip
    {
        public Sketche[] SketchesArr;

        private int CurrentSketch;

        private void OnEnable()
        {
            CurrentSketch = 0;
            SketchesArr[CurrentSketch].OpenSketch();
        }

        public void OnBackBtnClick()
        {
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
            SketchesArr[CurrentSketch].DeactivateGO();
        }

        public void OnLeftArrowClick()
        {
            if(CurrentSketch > 0)
            {
                SketchesArr[CurrentSketch].CloseSketch();
                CurrentSketch--;
                SketchesArr[CurrentSketch].OpenSketch();
            }
        }
        public void OnRightArrowClick()
        {
            // At the last index nothing happens, so CurrentSketch never passes Length - 1.
            if (CurrentSketch < SketchesArr.Length -1)
            {
                SketchesArr[CurrentSketch].CloseSketch();
                CurrentSketch++;
                SketchesArr[CurrentSketch].OpenSketch();
            }
        }
    }
}
