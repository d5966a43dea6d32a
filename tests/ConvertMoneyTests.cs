/*
 * Checks that ConvertSum returns table entry 250 for 1000000000000 but not for 999999999999.99,
 * just below it.
 */
using TeltaBex;
using Xunit;

namespace SoundHelperTests
{
    public class ConvertMoneyTests
    {
        [Fact]
        public void ConvertSumAnswersEntry250AboveTheCap()
        {
            string tooLarge = (string)ResourceHost.uv1hP7oE5vh83XMU0A.k33mJOcmI(250);
            Assert.Equal(tooLarge, new ConvertMoney().ConvertSum(1000000000000m));
            Assert.NotEqual(tooLarge, new ConvertMoney().ConvertSum(999999999999.99m));
        }
    }
}
