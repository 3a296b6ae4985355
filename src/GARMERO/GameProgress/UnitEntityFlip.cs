/*
 * Turns a Spine skeleton left or right by setting its ScaleX to 1 or -1, with flipNegation
 * swapping the sign. SetFace maps an input value to a facing, keeps the last facing for near-zero
 * input and can be frozen with CloseJudgeFlip; GetFace undoes the swap, so callers read the
 * logical facing.
 */
using Spine.Unity;
using UnityEngine;

namespace GARMERO.GameProgress
{
    public class UnitEntityFlip : UnitBase,IFlipAble, IFaceAble
    {
        private bool canJudgeFlip = true;
        private int face;

        private int beforeFace = 1;

        private SkeletonMecanim sklSkeletonMecanim;
        private SkeletonUtility _skeletonUtility;
        
        [SerializeField]
        private bool flipNegation;
        
        private void Awake()
        {
            sklSkeletonMecanim = transform.gameObject.GetComponentInChildren<SkeletonMecanim>();
            _skeletonUtility = transform.gameObject.GetComponentInChildren<SkeletonUtility>();
        }

        public override void Show()
        {
            _skeletonUtility.flipBy180DegreeRotation = true;
        }

        public override void Hide()
        {
            // After Hide both facings are -99, which SetFace treats as facing left if the next
            // input is near zero.
            beforeFace = -99;
            face = -99;
        }


        public  int GetFlipValue()
        {
            // For example, with flipNegation true, facing -1 stores ScaleX 1, which this negates
            // back to -1.
            return (int)(flipNegation?-sklSkeletonMecanim.skeleton.ScaleX:sklSkeletonMecanim.skeleton.ScaleX);
        }

        public int GetFace()
        {
            return GetFlipValue();
        }

        public void SetFace(float value)
        {
            int newface;
            // Inputs within 0.01 of zero count as no direction, so the previous facing is kept.
            // For example, -0.005 keeps the last face and -0.5 gives -1.
            if (Mathf.Abs(value)<0.01f)
            {
                newface = 0;
            }
            else if(value < 0)
            {
                newface = -1;
            }
            else
            {
                newface= 1;
            }
            
            #region judge face
    
            // While closed, the skeleton is not touched, not even reset to its setup pose.
            if (!canJudgeFlip)
            {
                return;
            }
            if (newface == 0)
            {
                face=  beforeFace;
            }
            else
            {
                face=newface;
            }

            if (face < 0)
            {
                sklSkeletonMecanim.skeleton.ScaleX = flipNegation?1:-1;
            }
            else
            {
                sklSkeletonMecanim.skeleton.ScaleX = flipNegation?-1:1;
            }

            beforeFace = face;
    
            #endregion
            
            sklSkeletonMecanim.skeleton.SetToSetupPose();
        }
    
        public void OpenJudgeFlip()
        {
            canJudgeFlip = true;
        }
    
        public void CloseJudgeFlip()
        {
            canJudgeFlip = false;
        }

        public bool IsNegation()
        {
            return flipNegation;
        }
    }
}
