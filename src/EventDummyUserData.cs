/// <summary>
/// Builds three ranking rows for one dummy user. Init fills the drive row with the given car, name,
/// score and image, and marks it as a dummy that is not the player, cannot receive presents and has
/// messages blocked. The hurdle and total rows are copied from it through CloneSelf, and the hurdle
/// score is then set to 0.
/// </summary>
public class EventDummyUserData
{
    protected CRSystem.RankData m_DriveData;
    protected CRSystem.RankData m_HurdleData;
    protected CRSystem.RankData m_TotalData;   

    public void Init(int dummySequence, int carIndex, string userName, int score, string imageUrl)
    {
        m_DriveData = new CRSystem.RankData();
        m_DriveData.userId = "0";
        m_DriveData.carNo = carIndex;
        m_DriveData.accountSeq = dummySequence;
        m_DriveData.canPresent = false;
        m_DriveData.messagageBlock = true;
        m_DriveData.isMe = false;
        m_DriveData.score = score;
        m_DriveData.nickname = userName;
        m_DriveData.imageUrl = imageUrl;
        m_DriveData.isDormancy = false;
        m_DriveData.isDummy = true;

        m_HurdleData = new CRSystem.RankData();
        m_HurdleData.CloneSelf(m_DriveData);
        m_HurdleData.score = 0;

        m_TotalData = new CRSystem.RankData();
        m_TotalData.CloneSelf(m_DriveData);
    }

    public CRSystem.RankData driveData { get { return m_DriveData; } }
    public CRSystem.RankData hurdleData { get { return m_HurdleData; } }
    public CRSystem.RankData totalData { get { return m_TotalData; } }
}
