/*
 * Turns a dummy-user packet into EventDummyUserData entries held in a list.
 */
using System.Collections.Generic;

public class EventDummyUserDataBase : EventDataBaseBase
{
    protected List<EventDummyUserData> m_DataContainer = new List<EventDummyUserData>();

    /// <summary>
    /// A null list leaves the container unchanged. Otherwise one entry is appended per packet item,
    /// with its position i as the dummy sequence, and earlier entries are not cleared.
    /// </summary>
    public void Build(NetRecive.DummyUserList dummyUserListPacket)
    {
        if (dummyUserListPacket.dummyUserList == null)
        {
            return;
        }

        for (int i = 0; i < dummyUserListPacket.dummyUserList.Length; ++i)
        {
            int carId = dummyUserListPacket.carNo(i);
            string userName = dummyUserListPacket.carName(i);
            int score = dummyUserListPacket.score(i);
            string url = dummyUserListPacket.pictureUrl(i);

            EventDummyUserData data = new EventDummyUserData();
            data.Init(i, carId, userName, score, url);
            m_DataContainer.Add(data);
        }
    }

    public List<EventDummyUserData> GetContainer()
    {
        return m_DataContainer;
    }
}
