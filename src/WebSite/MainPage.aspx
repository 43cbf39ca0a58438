<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<body>
    <%= Session["LoginStoreName"] %> <%= Session["LoginUserName"] %>
</body>
</html>
