using System;
using System.IO;
using System.Runtime.Serialization;
using QUASANIXUtils;
using QUASANIXUtils.ExceptionBase;
using Xunit;

namespace QUASANIX.Tests.Utils
{
    [Serializable]
    public class SampleException : QUASANIXExceptionBase
    {
        public SampleException(string thrownFrom, int errorCode, string message) : base(thrownFrom, errorCode, message) { }

        protected SampleException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class ShapeFactory : Factory<string, object>
    {
    }

    public class UtilsTests
    {
        private static SampleException Thrown()
        {
            try
            {
                throw new SampleException("MethodWriter", 7, "Template {missing}");
            }
            catch (SampleException e)
            {
                return e;
            }
        }

        [Fact]
        public void ExceptionSurvivesSerialisationAndToStringKeepsMessageAndStackTrace()
        {
            var serializer = new DataContractSerializer(typeof(SampleException));
            SampleException back;
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, Thrown());
                stream.Position = 0;
                back = (SampleException)serializer.ReadObject(stream);
            }

            Assert.Equal("MethodWriter", back.Source);
            Assert.Equal("Template {missing}", back.Message);
            string text = back.ToString();
            Assert.StartsWith("MethodWriter,Trace,", text);
            Assert.Contains("Template {missing}", text);
            Assert.Contains(nameof(Thrown), text);
        }

        [Fact]
        public void FactoryCreatesTheRegisteredProductAndNamesTheKnownKeysOtherwise()
        {
            var factory = new ShapeFactory();
            factory.RegisterProduct("square", p => "old");
            factory.RegisterProduct("square", p => "square of " + p[0]);
            factory.RegisterProduct("circle", p => "circle");

            Assert.Equal("square of 3", factory.CreateProduct("square", new object[] { 3 }));
            var error = Assert.Throws<Exception>(() => factory.CreateProduct("hexagon", null));
            Assert.Contains("hexagon", error.Message);
            Assert.Contains("\tsquare", error.Message);
            Assert.Contains("\tcircle", error.Message);
        }
    }
}
