using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ACP;
using Jayrock.JsonRpc;
using Xunit;

namespace ACP.Tests
{
    public class JsonRpcTests
    {
        private readonly JsonRpcClient client = new JsonRpcClient();

        private JsonRpcRequest RoundTrip(JsonRpcRequest request)
        {
            var writer = new StringWriter();
            client.WriteRequest(writer, request);
            return client.ParseRequest(new StringReader(writer.ToString()));
        }

        [Fact]
        public void RequestParsesBackWithMethodParamsAndId()
        {
            var parsed = RoundTrip(new JsonRpcRequest { Method = "runscript", Args = new object[] { "/tmp/a.py", 2 }, UniqueId = 7 });
            Assert.Equal("runscript", parsed.Method);
            Assert.Equal("/tmp/a.py", parsed.Args[0]);
            Assert.Equal(2, Convert.ToInt32(parsed.Args[1]));
            Assert.Equal(7, parsed.UniqueId);

            Assert.Null(RoundTrip(new JsonRpcRequest { Method = "close", Args = new object[0] }).UniqueId);
        }

        [Fact]
        public void ResponseErrorRaisesItsMessageAndAMissingResultIsRejected()
        {
            var failed = client.ParseResponse(new StringReader("{\"jsonrpc\":\"2.0\",\"id\":1,\"error\":{\"code\":1,\"message\":\"script failed\"}}"));
            Assert.Equal("script failed", Assert.Throws<JsonRpcException>(() => failed.Result).Message);

            Assert.Throws<ArgumentException>(() => client.ParseResponse(new StringReader("{\"jsonrpc\":\"2.0\",\"id\":1}")));
            Assert.Null(client.ParseResponse(new StringReader("{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":null}")).Result);
        }

        [Fact]
        public void UpdateReplyUnmarshalsIntoItsTuple()
        {
            var reply = client.ParseResponse(new StringReader(
                "{\"jsonrpc\":\"2.0\",\"id\":3,\"result\":[true,[[\"p1\",\"Thickness\",1.5,\"mm\",\"input\",\"double\",\"Plies\"]]]}"));
            var result = client.Unmarshal<Tuple<bool, IEnumerable<object[]>>>(reply.Result);

            Assert.True(result.Item1);
            var parameter = Assert.Single(result.Item2);
            Assert.Equal(new object[] { "p1", "Thickness", 1.5, "mm", "input", "double", "Plies" }, parameter);
        }
    }
}
