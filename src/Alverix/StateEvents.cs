/*
 * Declares empty marker classes with no data and only the implicit parameterless constructor. Each
 * one implements both IEvent and IStateEvent. That lets GameboardCompletion build one from its
 * stored type name with Activator.CreateInstance and raise it on a dispatcher, where the class
 * type alone decides which listeners receive it.
 */
namespace Alverix
{
	/// <summary>
	/// The twenty GoToGameOne_ classes differ only in name. A dispatcher keyed by typeof(T) treats
	/// each one as a separate event, so a listener added for one never receives another.
	/// </summary>
	public class GoToGameOne_OneEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_TwoEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_ThreeEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_FourEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_FiveEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_SixEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_SevenEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_EightEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_NineEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_TenEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_ElevenEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_TweleEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_ThirthteenEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_FourthteenEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_FifthteenEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_SixteenEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_SeventeenEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_EighteenEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_NineteenEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGameOne_twentyEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	/// <summary>
	/// Routed purely by its type like the others, so renaming a class breaks any type name already
	/// stored in the inspector for it.
	/// </summary>
	public class GoToNextGame : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToMainMenuEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGamesOneEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToGamesTwoEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToMoreAppsEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}

	public class GoToSettingsMenuEvent : Utils.IEvent, Utils.IStateEvent 
	{
	}
}
