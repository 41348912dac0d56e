using System;
using Xunit;

namespace OurDataAccess.Tests
{
    /// <summary>
    /// The module key check refuses keys; no key is made here.
    /// </summary>
    public class ModuleKeyTests
    {
        [Theory]
        [InlineData("GGDDHH##JJ")]                          // no dash
        [InlineData("G#DY*@H7#Q-xg&JHuhX)E-YzEiM6w2fg")]    // well formed, does not carry customer 12345
        public void KeyUnlocksNoModule(string key)
        {
            for (int module = Global.MODULE_ORTHO; module <= Global.MODULE_HASEXPIRATIONDATE; module++)
            {
                Assert.False(Global.CheckForModulesViewPoint(module, "12345", key));
            }
        }

        [Fact]
        public void KeyPartShorterThanTheCustomerNumberIsRefusedWithAnError()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => Global.CheckForModulesViewPoint(Global.MODULE_ORTHO, "12345", "E-j"));
        }
    }
}
