/*
 * Builds a request that reports a status string for a scheduled task, by id, to
 * "task/updateStatus", with the same JSON round trip and auth-checked CreateRequest as the other
 * requests.
 */
using System;
using System.Text;
using Boomlagoon.JSON;
using UnityEngine;

public class ScheduledTaskStatusRequest : AbstractRequest {
	public long taskId;	
	public string data;
	public ScheduledTaskStatusRequest() {}
	/// <summary>
	/// Private, so outside code has to go through CreateRequest and its auth check.
	/// </summary>
	ScheduledTaskStatusRequest(long taskId, string data) {
		this.taskId = taskId;
		this.data = data;
	}
	public static ScheduledTaskStatusRequest Deserialize(String s) {
		return DeserializeJson(JsonObject.Parse(s));
	}
	public static ScheduledTaskStatusRequest DeserializeJson(JsonObject source) {
		if (source == null) {
			return null;
		}
		var request = new ScheduledTaskStatusRequest();
		request.taskId = source.GetLong("taskId");
		request.data = source.GetString("data");
		return request;
	}
	public override string Serialize() {
		return SerializeJson().ToString();
	}
	public JsonObject SerializeJson() {
		var json = new JsonObject();
		json.Add("_t", "ScheduledTaskStatusRequest");
		// A taskId of 0 counts as unset and is omitted, in the same way as null data.
		if (taskId != 0) {
			json.Add("taskId", taskId);
		}
		if (data != null) {
			json.Add("data", data);
		}
		return json;
	}
	public override string url { get { return "task/updateStatus"; }}
	public static AbstractRequest CreateRequest(long taskId, string data) {
		if (Auth.currentAuth == null) {
			return null;
		}
		return Server.WrapRequest(new ScheduledTaskStatusRequest(taskId, data));
	}
}
