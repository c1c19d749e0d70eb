<%-- Stand-in for the ERP's sign-in: ?u=user id, r=where to go next --%>
<%@ Page %><% Session["LoginUserId"] = Request["u"]; Response.Redirect(Request["r"]); %>
