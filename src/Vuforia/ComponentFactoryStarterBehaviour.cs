/*
 * When Awake runs, reflection finds this type's own instance methods marked with FactorySetter and
 * calls each one. Its one setter installs a VuforiaBehaviourComponentFactory as
 * BehaviourComponentFactory.Instance.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Vuforia
{
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        void Awake()
        {
            // DeclaredOnly limits the search to methods declared on this exact type. The private
            // and public lists are merged so both kinds are found.
            List<MethodInfo> methods = GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).ToList();
            methods.AddRange(GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            foreach (MethodInfo methodInfo in methods)
            {
                foreach (Attribute attr in methodInfo.GetCustomAttributes(true))
                {
                    if (attr is FactorySetter)
                    {
                        // Binds the method to this instance as a parameterless void Action.
                        Action action = Delegate.CreateDelegate(typeof(Action), this, methodInfo) as Action;
                        if (action != null)
                        {
                            action();
                        }
                    }
                }
            }
        }

        [FactorySetter]
        void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
    }
}
