/*
 * Checks that a freshly built scene settles on the title menu, with the title page shown and no
 * transition running.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheSceneStartsOnTheTitleMenu()
    {
        cMasterManager l_Master = Scene.Start();

        Assert.Equal(cGameManager.eState.TITLE_SCREEN_MENU, l_Master.m_GameManager.m_State);
        Assert.True(l_Master.m_UIMAnager.IsPageActive(cPage.ePage.TITLE_SCREEN));
        Assert.False(l_Master.m_UIMAnager.IsTransitioning());
    }
}
