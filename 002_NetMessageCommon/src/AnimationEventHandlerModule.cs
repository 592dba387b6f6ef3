/*
 * Keeps a registry of animation event handler modules keyed by module name and ties each module's
 * event subscriptions to the global EventSystem singleton. Registering a module subscribes it.
 * Unregistering one module, or all of them, removes its observers before dropping its registry
 * entry. A lookup by animation function name checks the registered modules in key order and
 * returns the message type of the first whose function name matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UIExtend;

public abstract class AnimationEventHandlerModule : Module
{
    public abstract String OnGetAnimationFunctionName();
    public abstract AnimationEventMessageType OnGetAnimationEventMessageType();
}

public class AnimationEventHandlerModuleManager : RegisterAble<String, AnimationEventHandlerModule>
{
    public void registerAnimationEventHandlerModule(AnimationEventHandlerModule module)
    {
        // Subscription uses the global event system, which is the same system that
        // unregisterByEventObserver is called on when the module is removed.
        register(module.OnGetModuleName(), module);
        module.OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
    }

    /// <summary>
    /// Removes the registry entry and the module's event subscriptions.
    /// </summary>
    public void unregisterAnimationEventHandlerModule(AnimationEventHandlerModule module)
    {
        Singleton<EventSystem>.getSingleton().unregisterByEventObserver(module);
        unregister(module.OnGetModuleName());
    }

    public T getAnimationEventHandlerModule<T>(String name) where T : AnimationEventHandlerModule
    {
        return (T) getByKey(name);
    }

    public override void unregisterAll()
    {
        Dictionary<String, AnimationEventHandlerModule>.KeyCollection keys = getAllKeys();
        // Observers are removed for every module first, because base.unregisterAll clears the
        // entries that these lookups need.
        foreach (String key in keys)
        {
            AnimationEventHandlerModule viewModule = getAnimationEventHandlerModule<AnimationEventHandlerModule>(key);
            Singleton<EventSystem>.getSingleton().unregisterByEventObserver(viewModule);
        }

        base.unregisterAll();
    }

    public AnimationEventMessageType getAnimationEventMessageType(string animationFunctionName)
    {
        Dictionary<String, AnimationEventHandlerModule>.KeyCollection keys = getAllKeys();
        foreach (String key in keys)
        {
            AnimationEventHandlerModule viewModule = getAnimationEventHandlerModule<AnimationEventHandlerModule>(key);
            if (viewModule.OnGetAnimationFunctionName().Equals(animationFunctionName))
            {
                return viewModule.OnGetAnimationEventMessageType();
            }
        }

        // This is reached when the registry is empty or no module reports a matching function
        // name, so callers get an exception rather than a default message type.
        throw new Exception("animationFunctionName() is not valid.");
    }
}
