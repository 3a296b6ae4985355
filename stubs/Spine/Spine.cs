// Stand-in for the Spine runtime and spine-unity (not available here): skeletons with skins, scale and tint, the utility's flip; no meshes or animation.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    // A skin is a set of attachments by slot name; adding a skin copies its attachments over.
    public class Skin
    {
        public string Name { get; }
        public Dictionary<string, string> Attachments { get; } = new Dictionary<string, string>();

        public Skin(string name) => Name = name;

        public void SetAttachment(string slotName, string attachmentName) => Attachments[slotName] = attachmentName;

        public void AddSkin(Skin skin)
        {
            foreach (var pair in skin.Attachments) Attachments[pair.Key] = pair.Value;
        }
    }

    public class SkeletonData
    {
        public List<Skin> Skins { get; } = new List<Skin>();

        public Skin FindSkin(string skinName) => Skins.Find(s => s.Name == skinName);
    }

    public class Skeleton
    {
        public SkeletonData Data { get; }
        public Skin Skin { get; private set; }
        public float ScaleX { get; set; } = 1f;
        public float R = 1f, G = 1f, B = 1f, A = 1f;

        public Skeleton(SkeletonData data) => Data = data;

        public void SetSkin(Skin newSkin) => Skin = newSkin;

        // No bones or slots are modelled, so the setup pose has nothing to restore; skin, scale and tint are kept as in Spine.
        public void SetToSetupPose() => SetSlotsToSetupPose();

        public void SetSlotsToSetupPose()
        {
        }

        public Color GetColor() => new Color(R, G, B, A);

        public void SetColor(Color color)
        {
            R = color.r;
            G = color.g;
            B = color.b;
            A = color.a;
        }
    }
}

namespace Spine.Unity
{
    public interface ISkeletonAnimation
    {
        Skeleton Skeleton { get; }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        // Shared by copies of the object, as the skeleton data asset is in Spine; each copy makes its own skeleton.
        public SkeletonData skeletonData = new SkeletonData();
        [NonSerialized] public Skeleton skeleton;

        public Skeleton Skeleton => skeleton ??= new Skeleton(skeletonData);

        void Awake() => _ = Skeleton;
    }

    public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation
    {
        // The looping animation on track 0.
        public string AnimationName { get; set; }
    }

    public class SkeletonMecanim : SkeletonRenderer, ISkeletonAnimation
    {
        // Applies the pose at once: bones that follow the skeleton return to their setup pose.
        public void Update(float deltaTime)
        {
            foreach (var bone in GetComponentsInChildren<SkeletonUtilityBone>(true))
                if (bone.mode == SkeletonUtilityBone.Mode.Follow) bone.Reset();
        }
    }

    // Flipping by 180 degree rotation turns the bone root (and what hangs on it) about y while the skeleton's ScaleX is negative.
    public class SkeletonUtility : MonoBehaviour
    {
        public bool flipBy180DegreeRotation;
        public Transform boneRoot;

        void Update()
        {
            if (flipBy180DegreeRotation && boneRoot != null)
                boneRoot.localRotation = Quaternion.Euler(0, GetComponent<SkeletonRenderer>().Skeleton.ScaleX < 0 ? 180 : 0, 0);
        }
    }

    // Follow: the object is placed by the skeleton (its setup pose here); Override: the object is moved by the game.
    public class SkeletonUtilityBone : MonoBehaviour
    {
        public enum Mode
        {
            Follow,
            Override
        }

        public Mode mode;
        Vector3 _setupPosition;
        Quaternion _setupRotation = Quaternion.identity;

        void Awake()
        {
            _setupPosition = transform.localPosition;
            _setupRotation = transform.localRotation;
        }

        public void Reset()
        {
            transform.localPosition = _setupPosition;
            transform.localRotation = _setupRotation;
        }
    }
}
