/*
 * Tests an activator that creates objects from an assembly file either in the default context or
 * in a named domain, which must be created first, can be created only once until unloaded, and can
 * then be created again.
 */
using System.Runtime.Loader;
using Brimerel.DDI.Data.Tags;
using Brimerel.QUASANIX.Global;
using Xunit;

namespace QUASANIX.Tests.Global
{
    public class GlobalTests
    {
        [Fact]
        public void Activator_CreatesObjectsInNamedDomainsThatUnload()
        {
            var activator = new QUASANIXActivator();
            string assemblyFile = typeof(IntegerTag).Assembly.Location;

            Assert.IsType<IntegerTag>(activator.CreateInstanceFrom(assemblyFile, typeof(IntegerTag).FullName));
            // Before the domain is created, creating in it yields null.
            Assert.Null(activator.CreateInstanceFrom("plugins", assemblyFile, typeof(IntegerTag).FullName));

            Assert.True(activator.CreateAppDomain("plugins"));
            Assert.False(activator.CreateAppDomain("plugins"));
            object tag = activator.CreateInstanceFrom("plugins", assemblyFile, typeof(IntegerTag).FullName);
            Assert.Equal(typeof(IntegerTag).FullName, tag.GetType().FullName);
            // The type is compared by full name because the assembly was loaded anew in the load
            // context named after the domain.
            Assert.Equal("plugins", AssemblyLoadContext.GetLoadContext(tag.GetType().Assembly).Name);

            Assert.True(activator.UnloadAppDomain("plugins"));
            Assert.False(activator.IsAppDomainCreated("plugins"));
            Assert.True(activator.CreateAppDomain("plugins"));
        }
    }
}
