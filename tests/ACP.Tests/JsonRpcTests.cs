/*
 * Checks JSON-RPC response parsing: a response with neither result nor error throws
 * ArgumentException, while one with an explicit null result parses and its Result is null.
 */
using System;
using System.IO;
using ACP;
using Xunit;

namespace ACP.Tests
{
    public class JsonRpcTests
    {
        [Fact]
        public void ResponseWithoutResultOrErrorIsRejected()
        {
            var client = new JsonRpcClient();
            Assert.Throws<ArgumentException>(() => client.ParseResponse(new StringReader("{\"jsonrpc\":\"2.0\",\"id\":1}")));
            Assert.Null(client.ParseResponse(new StringReader("{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":null}")).Result);
        }
    }
}
