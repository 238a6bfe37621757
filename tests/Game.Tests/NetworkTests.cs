using System.Collections.Generic;
using Common.Packet;
using Common.Util;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	[Fact]
	public void DevLoginGoesThroughThePosterAndTheAnsweredMemberLands()
	{
		Session.Start();
		Assert.True(DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_LOGIN_DEV_SYN());
		Assert.True(Host.RunUntil(() => DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.LoginDevSuccess, 600));
		Assert.NotEqual(0, DRDataStorageMgr.instance.UserNo);
		Assert.Equal(10001, DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex);
	}
}
