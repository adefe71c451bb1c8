/*
 * Routes typed events from publishers to subscribed callbacks, with one handler registry per event
 * enum so that each enum is tied to a single payload type at compile time. Each public On overload
 * adds a labelled, prioritised handler to the matching registry, which keeps its per-event list
 * sorted highest priority first. Each Emit overload calls that list in order with the payload. A
 * handler that throws is logged with its label and event type, and the handlers after it still
 * run. Events without data use the same machinery by passing a private placeholder value.
 */
using System;
using System.Collections.Generic;

using PMod.Debug;
using PMod.Routes;
using PMod.Save;

// ==================================================
// EventBus: a generic pub-sub API
//
// interface:
//   Emit(EVENT_TYPE, payload)
//   On(EVENT_TYPE, handler_label, priority, handler)
//
// example:
//   Publisher (globally available):
//     eventBus.Emit(STARTS_MOVER_EVENT.START_1, new StartsMover(this));
//
//   Subscriber:
//     eventBus.On(STARTS_MOVER_EVENT.START_1, "SOME_GLOBAL_HANDLER", 0,
//         (StartsMover startsMover) => { ... });
//     eventBus.On(STARTS_MOVER_EVENT.START_1, "SOME_GLOBAL_HANDLER", 0,
//         (StartsMover startsMover) => { ... });
//
// ==================================================

namespace PMod {
  public class EventBus: SingletonMonoBehaviour<EventBus> {
    /// <summary>
    /// Each registry is keyed by its own enum type, so events from different enums never share a
    /// handler list even when their underlying numeric values match.
    /// </summary>
    private EventBusHandlers<VOID_EVENT, VOID> voidHandlers;
    private EventBusHandlers<STARTS_MOVER_EVENT, StartsMover> startsMoverHandlers;
    private EventBusHandlers<PLANET_CHANGE_EVENT, PlanetChangeEventData> planetChangeHandlers;
    private EventBusHandlers<EARCH_OBJECT_EVENT, EarchObject> earchObjectHandlers;
    private EventBusHandlers<RUN_ID_EVENT, RunID> runIdHandlers;
    private EventBusHandlers<PROP_EVENT, AttachableProp> propHandlers;
    private EventBusHandlers<GAME_INPUT_EVENT, AnalogInput> gameInputHandlers;
    private EventBusHandlers<MOD_OPTIONS_EVENT, ModOptionsSaveData> modOptionsHandlers;
    private EventBusHandlers<PAUSE_MENU_EVENT, PauseMenu> pauseMenuHandlers;
    private EventBusHandlers<STRING_EVENT, StringEventData> stringHandlers;

    /// <summary>
    /// Placeholder payload that lets argument-less events reuse the generic registry; its single
    /// value carries no meaning.
    /// </summary>
    private enum VOID {
      VALUE,
    }

    /// <summary>
    /// Maps each event value of type E to its handler list. A list is created only on the first
    /// subscription, so an event with no subscribers has no entry at all.
    /// </summary>
    private class EventBusHandlers<E, T> {
      private Dictionary<E, List<Handler<T>>> handlers =
        new Dictionary<E, List<Handler<T>>>();

      public void AddHandler(E eventType, string label, int priority, Action<T> action) {
        if (!handlers.ContainsKey(eventType)) {
          handlers.Add(eventType, new List<Handler<T>>());
        }
        var group = handlers[eventType];
        group.Add(new Handler<T>(label, action, priority));
        // Re-sorting after every insert means Emit never has to sort. Handler.CompareTo orders by
        // descending priority, and List.Sort is not stable, so handlers with equal priority have
        // no guaranteed relative order.
        group.Sort();
      }
      /// <summary>
      /// Removes only the first handler whose delegate compares equal (same method and target) and
      /// reports whether it found one. An event with no list returns false.
      /// </summary>
      public bool RemoveHandler(E eventType, Action<T> action) {
        if (!handlers.ContainsKey(eventType)) return false;
        var group = handlers[eventType];
        for (int i = 0; i < group.Count; i++) {
          if (group[i].action == action) {
            group.RemoveAt(i);
            return true;
          }
        }
        return false;
      }
      /// <summary>
      /// Calls the handlers in their sorted order; an event with no subscribers does nothing.
      /// </summary>
      public void Emit(E eventType, T payload) {
        if (handlers.ContainsKey(eventType)) {
          foreach (var handler in handlers[eventType]) {
            // Each call is isolated, so a failing handler is logged instead of stopping the
            // handlers after it or throwing out of Emit to the caller.
            try {
              handler.Call(payload);
            } catch (Exception e) {
              var log = String.Join("\n", 
                  "====================================",
                  "uncaught EventBus handler exception:",
                  String.Format("handler label: {0}", handler.label),
                  String.Format("event type: {0}", eventType),
                  String.Format("stack trace:\n\n {0}", e),
                  "====================================");
              DebugUtil.DebugLog(log);
            }
          }
        }
      }
    }

    // ==================================================

    public EventBus() {
      voidHandlers         = new EventBusHandlers<VOID_EVENT, VOID>();
      startsMoverHandlers  = new EventBusHandlers<STARTS_MOVER_EVENT, StartsMover>();
      planetChangeHandlers = new EventBusHandlers<PLANET_CHANGE_EVENT, PlanetChangeEventData>();
      earchObjectHandlers  = new EventBusHandlers<EARCH_OBJECT_EVENT, EarchObject>();
      runIdHandlers        = new EventBusHandlers<RUN_ID_EVENT, RunID>();
      propHandlers         = new EventBusHandlers<PROP_EVENT, AttachableProp>();
      gameInputHandlers    = new EventBusHandlers<GAME_INPUT_EVENT, AnalogInput>();
      modOptionsHandlers   = new EventBusHandlers<MOD_OPTIONS_EVENT, ModOptionsSaveData>();
      pauseMenuHandlers    = new EventBusHandlers<PAUSE_MENU_EVENT, PauseMenu>();
      stringHandlers       = new EventBusHandlers<STRING_EVENT, StringEventData>();
    }

    // VOID
    public void Emit(VOID_EVENT eventType) {
      // VOID.VALUE is passed only to fill the generic payload parameter.
      voidHandlers.Emit(eventType, VOID.VALUE);
    }
    public void On(VOID_EVENT eventType, string label, int priority, Action handler) {
      // The wrapper discards the placeholder and calls the parameterless handler. The stored
      // delegate is the wrapper rather than handler itself, so a search by the original delegate
      // would not match it.
      voidHandlers.AddHandler(eventType, label, priority, v => { handler(); });
    }

    // STARTS_MOVER_EVENT
    public void Emit(STARTS_MOVER_EVENT eventType, StartsMover payload) {
      // The overload pairs from here down all follow one pattern: Emit forwards to the registry
      // for that enum, and On adds the handler unchanged.
      startsMoverHandlers.Emit(eventType, payload);
    }
    public void On(STARTS_MOVER_EVENT eventType, string label, int priority, Action<StartsMover> handler) {
      startsMoverHandlers.AddHandler(eventType, label, priority, handler);
    }

    // PLANET_CHANGE_EVENT
    public void Emit(PLANET_CHANGE_EVENT eventType, PlanetChangeEventData payload) {
      planetChangeHandlers.Emit(eventType, payload);
    }
    public void On(PLANET_CHANGE_EVENT eventType, string label, int priority, Action<PlanetChangeEventData> handler) {
      planetChangeHandlers.AddHandler(eventType, label, priority, handler);
    }

    // EARCH_OBJECT_EVENT
    public void Emit(EARCH_OBJECT_EVENT eventType, EarchObject payload) {
      earchObjectHandlers.Emit(eventType, payload);
    }
    public void On(EARCH_OBJECT_EVENT eventType, string label, int priority, Action<EarchObject> handler) {
      earchObjectHandlers.AddHandler(eventType, label, priority, handler);
    }

    // RUN_ID_EVENT
    public void Emit(RUN_ID_EVENT eventType, RunID payload) {
      runIdHandlers.Emit(eventType, payload);
    }
    public void On(RUN_ID_EVENT eventType, string label, int priority, Action<RunID> handler) {
      runIdHandlers.AddHandler(eventType, label, priority, handler);
    }

    // PROP_EVENT
    public void Emit(PROP_EVENT eventType, AttachableProp payload) {
      propHandlers.Emit(eventType, payload);
    }
    public void On(PROP_EVENT eventType, string label, int priority, Action<AttachableProp> handler) {
      propHandlers.AddHandler(eventType, label, priority, handler);
    }

    // GAME_INPUT_EVENT
    public void Emit(GAME_INPUT_EVENT eventType, AnalogInput payload) {
      gameInputHandlers.Emit(eventType, payload);
    }
    public void On(GAME_INPUT_EVENT eventType, string label, int priority, Action<AnalogInput> handler) {
      gameInputHandlers.AddHandler(eventType, label, priority, handler);
    }

    // MOD_OPTIONS_EVENT
    public void Emit(MOD_OPTIONS_EVENT eventType, ModOptionsSaveData payload) {
      modOptionsHandlers.Emit(eventType, payload);
    }
    public void On(MOD_OPTIONS_EVENT eventType, string label, int priority, Action<ModOptionsSaveData> handler) {
      modOptionsHandlers.AddHandler(eventType, label, priority, handler);
    }

    // PAUSE_MENU_EVENT
    public void Emit(PAUSE_MENU_EVENT eventType, PauseMenu payload) {
      pauseMenuHandlers.Emit(eventType, payload);
    }
    public void On(PAUSE_MENU_EVENT eventType, string label, int priority, Action<PauseMenu> handler) {
      pauseMenuHandlers.AddHandler(eventType, label, priority, handler);
    }

    // STRING_EVENT
    public void Emit(STRING_EVENT eventType, StringEventData payload) {
      stringHandlers.Emit(eventType, payload);
    }
    public void On(STRING_EVENT eventType, string label, int priority, Action<StringEventData> handler) {
      stringHandlers.AddHandler(eventType, label, priority, handler);
    }

    // ==================
    // Helper classes
    // ==================

    // for sorting
    private class Handler<T>: IComparable<Handler<T>> {
      /// <summary>
      /// In the code here the label is read only to identify the handler in exception logs.
      /// </summary>
      public string label;
      public int priority;
      public Action<T> action;

      public Handler(string label, Action<T> action, int priority) {
        this.label = label;
        this.action = action;
        this.priority = priority;
      }

      public void Call(T payload) {
        action(payload);
      }
      public int CompareTo(Handler<T> other) {
        // The reversed subtraction gives descending order. With priorities 5 and 0, comparing the
        // 5-handler to the 0-handler yields 0 − 5 = −5, so the 5-handler sorts first.
        return other.priority - this.priority;
      }
    }
  }
}
