/*
 * On click, resolves the stored type name with Type.GetType and creates an instance through its
 * parameterless constructor. It then raises that instance through GlobalEvents, and throws when
 * the name resolves to no type.
 */
using System;
using UnityEngine;
using Utils;

namespace Alverix
{
    public class EventSenderButton : Button
    {
        [SerializeField, TypeDropdown(typeof(IEvent))] private string @event;

        protected override void OnClick ()
        {
            Type evt = Type.GetType(@event);

            if (evt == null)
            {
                throw new InvalidOperationException("[EventSenderButton] No type found for event: " + @event);
            }

            GlobalEvents.Invoke(evt, Activator.CreateInstance(evt));
        }
    }
}
