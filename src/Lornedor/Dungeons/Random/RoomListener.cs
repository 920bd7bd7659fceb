/*
 * Contract for objects that receive a Room through their one method, SetRoom.
 */
namespace Lornedor.Dungeons.Random {
	public interface RoomListener {
		void SetRoom(Room room);
	}
}
