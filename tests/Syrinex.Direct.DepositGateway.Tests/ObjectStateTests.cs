using Syrinex.Direct.DepositGateway;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Tests
{
    public class ObjectStateTests
    {
        private class Item : DepositGatewayObjectBase
        {
            public Item() { }
            public Item(ObjectState state) : base(state) { }
            public void Edit() { Updated(); }
        }

        [Fact]
        public void EditMarksOnlyUnchangedObjectsModified()
        {
            var fresh = new Item();
            fresh.Edit();
            Assert.Equal(ObjectState.New, fresh.ObjectState);

            var loaded = new Item(ObjectState.None);
            loaded.Edit();
            Assert.Equal(ObjectState.Modified, loaded.ObjectState);

            loaded.SetRemoved();
            loaded.Edit();
            Assert.Equal(ObjectState.Removed, loaded.ObjectState);
        }
    }
}
