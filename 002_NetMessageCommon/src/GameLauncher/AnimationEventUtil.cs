/*
 * Turns animation event callbacks on this object into messages for the GameLauncher component.
 * Each public handler builds a parameter record with GenerateAnimationEventParam, adds its own
 * payload in paramData, and hands it to PostAnimationEventMessageToGameApp. The record carries the
 * message type, this GameObject and the name of the clip currently playing. No state is kept
 * between calls.
 */
using UnityEngine;
using Sins.Core;
using Sins.TypeUtil;
using Sins.Log;

namespace GameLauncher
{
    public class AnimationEventUtil : MonoBehaviour
    {
        public AnimationEventUtil()
        {
        }

        /// <summary>
        /// The clip name is taken from the legacy Animation component first and then from the
        /// Animator. When neither component is present, animationClipName keeps the default from
        /// the AnimationEventParam constructor.
        /// </summary>
        AnimationEventParam GenerateAnimationEventParam(AnimationEventMessageType messageType)
        {
            AnimationEventParam animationEventParam = new AnimationEventParam();
            animationEventParam.messageType = messageType;
            animationEventParam.gameObjectOfAnimation = gameObject;
            Animation animation = gameObject.GetComponent<Animation>();
            if (animation != null)
            {
                // The loop never breaks, so if two states are enabled, the one enumerated last
                // sets the name.
                foreach (AnimationState animationState in animation)
                {
                    if (animationState.enabled)
                    {
                        animationEventParam.animationClipName = animationState.clip.name;
                    }
                }
            }
            // Checked after Animation, so when both components exist the Animator's first clip on
            // layer 0 overwrites the legacy name.
            Animator animator = gameObject.GetComponent<Animator>();
            if (animator != null)
            {
                AnimatorClipInfo[] animatorClipInfoArray = animator.GetCurrentAnimatorClipInfo(0);
                if (animatorClipInfoArray.Length > 0)
                {
                    animationEventParam.animationClipName = animatorClipInfoArray[0].clip.name;
                }
            }
            return animationEventParam;
        }

        /// <summary>
        /// The GameLauncher object is looked up by name on every post and nothing is cached. The
        /// message type travels both as an argument and inside the parameter record.
        /// </summary>
        void PostAnimationEventMessageToGameApp(AnimationEventMessageType messageType, AnimationEventParam animationEventParam)
        {
            GameObject gameObject = GameObject.Find("GameLauncher");
            GameLauncher gameLauncher = gameObject.GetComponent<GameLauncher>();
            gameLauncher.PostAnimationEventMessageToGameApp(messageType, animationEventParam);
        }

        // 需要播放特效，特效路径是effectPath
        public void PlayerEffect(string effectPath)
        {
            AnimationEventMessageType messageType = AnimationEventMessageType.PlayEffect;
            AnimationEventParam animationEventParam = GenerateAnimationEventParam(messageType);
            // paramData takes different payloads per message type: a path string here, a name
            // string for local messages and triggers, null for attacks and a float for freezes.
            animationEventParam.paramData = effectPath;

            PostAnimationEventMessageToGameApp(messageType, animationEventParam);
        }

        // 需要播放音效，预制体路径是prefabPath
        public void PlayerSound(string prefabPath)
        {
            AnimationEventMessageType messageType = AnimationEventMessageType.PlaySound;
            AnimationEventParam animationEventParam = GenerateAnimationEventParam(messageType);
            animationEventParam.paramData = prefabPath;

            PostAnimationEventMessageToGameApp(messageType, animationEventParam);
        }

        public void PostLocalMessageType(string localMessageTypeName)
        {
            AnimationEventMessageType messageType = AnimationEventMessageType.PostLocalMessage;
            AnimationEventParam animationEventParam = GenerateAnimationEventParam(messageType);
            animationEventParam.paramData = localMessageTypeName;

            PostAnimationEventMessageToGameApp(messageType, animationEventParam);
        }

        public void PlayNormalAttacked()
        {
            AnimationEventMessageType messageType = AnimationEventMessageType.PlayNormalAttacked;
            AnimationEventParam animationEventParam = GenerateAnimationEventParam(messageType);
            // Attack hit messages carry no payload, so the receiver must not read paramData for
            // this type.
            animationEventParam.paramData = null;

            PostAnimationEventMessageToGameApp(messageType, animationEventParam);
        }

        public void PlayPassiveSkillAttacked()
        {
            AnimationEventMessageType messageType = AnimationEventMessageType.PlayPassiveSkillAttacked;
            AnimationEventParam animationEventParam = GenerateAnimationEventParam(messageType);
            animationEventParam.paramData = null;

            PostAnimationEventMessageToGameApp(messageType, animationEventParam);
        }

        public void TriggerEffect(string effectName)
        {
            AnimationEventMessageType messageType = AnimationEventMessageType.TriggerEffect;
            AnimationEventParam animationEventParam = GenerateAnimationEventParam(messageType);
            animationEventParam.paramData = effectName;

            PostAnimationEventMessageToGameApp(messageType, animationEventParam);
        }

        public void FreezeCardMoveXY(float freezeTime)
        {
            AnimationEventMessageType messageType = AnimationEventMessageType.UnusedAnimationEvent;
            AnimationEventParam animationEventParam = GenerateAnimationEventParam(messageType);
            // A float stored in paramData is boxed, so the receiver has to unbox it as a float,
            // not as a double or an int.
            animationEventParam.paramData = freezeTime;

            PostAnimationEventMessageToGameApp(messageType, animationEventParam);
        }
    }
}
