<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <title>Payment Error</title>
</head>
<body>
    <p>Sorry, your payment could not be processed.</p>
</body>
</html>
