/*
 * Checks that a firm collection holds a single primary firm and survives an XML round trip. It
 * also pins the numeric codes that each firm type computes from its fields.
 */
using System;
using Intuit.Application.ProSeries.FirmInfo;
using Xunit;

namespace FormRecognition.Tests
{
	public class FirmInfoTests
	{
		[Fact]
		public void CollectionKeepsOnePrimaryAndSurvivesXml()
		{
			FirmCollection firms = new FirmCollection();
			firms.Add(new PrimaryFirm("Acme", "1 Main St", "Reno", "NV", "89501"));
			firms.Add(new AdditionalFirm("Beta", "2 Oak", "Elko", "NV", "89801"));
			// A second PrimaryFirm is refused, so the collection still holds two entries when it
			// is serialized.
			Assert.Throws<ArgumentException>(delegate { firms.Add(new PrimaryFirm("Other", "a", "b", "c", "d")); });

			// Both entries and the primary/additional distinction must survive Serialize followed
			// by Deserialize.
			FirmCollection loaded = FirmCollection.Deserialize(firms.Serialize());

			Assert.Equal(2, loaded.Count);
			Assert.Equal("Acme", loaded.GetPrimaryFirm().Name);
			Assert.Equal("Elko", ((AdditionalFirm)loaded.GetAdditionalFirms()[0]).City);
		}

		[Fact]
		public void CodesFollowTheRoutines()
		{
			// "acme"+"1main"+"reno"+"nv"+"89501": code points sum to 1803; 1803 * 4012009 mod 99999 = 24564.
			Assert.Equal(24564L, new PrimaryFirm("Acme", "1 Main St", "Reno", "NV", "89501").GetHashCode());
			// "0000012345BETA2OAKELKONV89801" sums to 1777; 1777 * (12345 * 3) = 65811195, padded right to ten digits.
			Assert.Equal(6581119500L, new AdditionalFirm("Beta", "2 Oak", "Elko", "NV", "89801").GetHashCode("12345"));
			// A key containing a non-digit is refused with ArgumentException.
			Assert.Throws<ArgumentException>(delegate { new AdditionalFirm("Beta", "2 Oak", "Elko", "NV", "89801").GetHashCode("12A45"); });
		}
	}
}
