/*
 * Keeps one multicast event per payload kind (none, bool, GameObject, Vector2, Vector3, Ray,
 * float, int, EarthQuake, Bomb), and callers add, remove and fire listeners through overloaded Subscribe,
 * Unsubscribe and Publish methods chosen by the argument type. Publishing a typed value first
 * calls that type's listeners and then the parameterless ones, so a listener added without a
 * payload hears every publication of any type. Listeners run synchronously, inside the Publish
 * call, in the order they were added.
 */
using UnityEngine;

public class Subscription 
{
	public delegate void Delegate();
	public delegate void BoolDelegate(bool thisData);
	public delegate void GameObjectDelegate(GameObject thisData);
	public delegate void Vector2Delegate(Vector2 thisData);
	public delegate void Vector3Delegate(Vector3 thisData);
	public delegate void RayDelegate(Ray thisData);
	public delegate void FloatDelegate(float thisData);
	public delegate void IntegerDelegate(int thisData);
	public delegate void EarthQuakeDelegate(eFPS_Monobehaviour.EarthQuake thisData);
	public delegate void BombDelegate(eFPS_Monobehaviour.Bomb thisData);
	
	/// <summary>
	/// Each event is private, so it can only be reached through the matching overloads below.
	/// </summary>
	event Delegate _Delegate;
	event BoolDelegate _BoolDelegate;
	event GameObjectDelegate _GameObjectDelegate;
	event Vector2Delegate _Vector2Delegate;
	event Vector3Delegate _Vector3Delegate;
	event RayDelegate _RayDelegate;
	event FloatDelegate _FloatDelegate;
	event IntegerDelegate _IntegerDelegate;
	event EarthQuakeDelegate _EarthQuakeDelegate;
	event BombDelegate _BombDelegate;
	
	
	/// <summary>
	/// Null delegates are ignored. Subscribing the same delegate twice adds it twice, so one
	/// Publish calls it twice, and each Unsubscribe removes one copy.
	/// </summary>
	public void Subscribe( Delegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_Delegate += thisDelegate;
		}
	}
	/// <summary>
	/// Removing a delegate that was never added leaves the list unchanged.
	/// </summary>
	public void Unsubscribe( Delegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_Delegate -= thisDelegate;
		}
	}
	/// <summary>
	/// Every typed Publish below ends by calling this, so parameterless listeners also run after
	/// typed ones.
	/// </summary>
	public void Publish( )
	{
		if( _Delegate != null ) {
			_Delegate();
		}
	}
	
	public void Subscribe( BoolDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_BoolDelegate += thisDelegate;
		}
	}
	public void Unsubscribe( BoolDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_BoolDelegate -= thisDelegate;
		}
	}
	/// <summary>
	/// For example, Publish(true) calls the bool listeners with true and then every parameterless
	/// listener. If a listener throws, the remaining listeners and the parameterless call are
	/// skipped.
	/// </summary>
	public void Publish( bool thisData )
	{
		if( _BoolDelegate != null ) {
			_BoolDelegate( thisData );
		}
		
		Publish();
	}
	
	public void Subscribe( GameObjectDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_GameObjectDelegate += thisDelegate;
		}
	}
	public void Unsubscribe( GameObjectDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_GameObjectDelegate -= thisDelegate;
		}
	}
	public void Publish( GameObject thisData )
	{
		if( _GameObjectDelegate != null ) {
			_GameObjectDelegate( thisData );
		}
		
		Publish();
	}
	
	public void Subscribe( Vector2Delegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_Vector2Delegate += thisDelegate;
		}
	}
	public void Unsubscribe( Vector2Delegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_Vector2Delegate -= thisDelegate;
		}
	}
	public void Publish( Vector2 thisData )
	{
		if( _Vector2Delegate != null ) {
			_Vector2Delegate( thisData );
		}
		
		Publish();
	}
	
	public void Subscribe( Vector3Delegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_Vector3Delegate += thisDelegate;
		}
	}
	public void Unsubscribe( Vector3Delegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_Vector3Delegate -= thisDelegate;
		}
	}
	public void Publish( Vector3 thisData )
	{
		if( _Vector3Delegate != null ) {
			_Vector3Delegate( thisData );
		}
		
		Publish();
	}
	
	public void Subscribe( RayDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_RayDelegate += thisDelegate;
		}
	}
	public void Unsubscribe( RayDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_RayDelegate -= thisDelegate;
		}
	}
	public void Publish( Ray thisData )
	{
		if( _RayDelegate != null ) {
			_RayDelegate( thisData );
		}
		
		Publish();
	}
	
	public void Subscribe( FloatDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_FloatDelegate += thisDelegate;
		}
	}
	public void Unsubscribe( FloatDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_FloatDelegate -= thisDelegate;
		}
	}
	public void Publish( float thisData )
	{
		if( _FloatDelegate != null ) {
			_FloatDelegate( thisData );
		}
		
		Publish();
	}
	
	public void Subscribe( IntegerDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_IntegerDelegate += thisDelegate;
		}
	}
	public void Unsubscribe( IntegerDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_IntegerDelegate -= thisDelegate;
		}
	}
	public void Publish( int thisData )
	{
		if( _IntegerDelegate != null ) {
			_IntegerDelegate( thisData );
		}
		
		Publish();
	}
	
	public void Subscribe( EarthQuakeDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_EarthQuakeDelegate += thisDelegate;
		}
	}
	public void Unsubscribe( EarthQuakeDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_EarthQuakeDelegate -= thisDelegate;
		}
	}
	public void Publish( eFPS_Monobehaviour.EarthQuake thisData )
	{
		if( _EarthQuakeDelegate != null ) {
			_EarthQuakeDelegate( thisData );
		}
		
		Publish();
	}
	
	public void Subscribe( BombDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_BombDelegate += thisDelegate;
		}
	}
	public void Unsubscribe( BombDelegate thisDelegate )
	{
		if( thisDelegate != null ) {
			_BombDelegate -= thisDelegate;
		}
	}
	public void Publish( eFPS_Monobehaviour.Bomb thisData )
	{
		if( _BombDelegate != null ) {
			_BombDelegate( thisData );
		}
		
		Publish();
	}
}
