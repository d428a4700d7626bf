/*
 * Extends IGameSparksWebSocket with an id, an Update call, and methods that raise each socket
 * event on demand.
 */
namespace GameSparks.Platforms {
    public interface IControlledWebSocket : IGameSparksWebSocket {
		int SocketId {get;}
        void TriggerOnClose();
		void TriggerOnOpen();
		void TriggerOnError(string message);
		void TriggerOnMessage(string message);
		bool Update();
    }
}
